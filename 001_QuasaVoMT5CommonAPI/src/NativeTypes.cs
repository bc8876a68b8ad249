using System.Runtime.InteropServices;

// Native object model of the MT5 common API; this file is where its slot orders are written.
// Every native object is a struct whose first field is its vtable pointer. Slot orders are this
// project's own; slot 0 of every native object's vtable is `void Release(self)`.
//
// Record and config objects (IMTAccount ... IMTUser) and NativeByteBuffer: only slot 0 (Release)
// is called here.
//
// IMTByteStream:
//   0 void Release(self)   1 uint Len(self)   2 uint AddStr(self, char* utf16z)   3 uint Read(self, void* buf, uint len)
//
// IMTAccountArray, IMTSubscriptionArray, IMTSubscriptionHistoryArray (E = element object, A = array):
//   0 void Release(self)                       7 uint Delete(self, uint pos)
//   1 uint Assign(self, A* src)                8 E*   Detach(self, uint pos)       (the caller owns E)
//   2 uint Clear(self)                         9 uint Update(self, uint pos, E*)    (the array takes E)
//   3 uint Add(self, A* src)                  10 uint UpdateCopy(self, uint pos, E*)
//   4 uint AddElement(self, E*)  (takes E)    11 uint Shift(self, uint pos, int shift)
//   5 uint AddCopy(self, A* src)              12 uint Total(self)
//   6 uint AddCopyElement(self, E*)           13 E*   Next(self, uint index)       (the array keeps E)
//   uint results are MTRetCode values. IMTConParamArray: slot 0 only.
//
// Sinks are made by managed code (SinkBlock.cs) and freed by their handle, so their vtables have
// no Release slot. A block is the vtable pointer, then one callback pointer per delegate:
//   account sink (40 bytes): 0 MarginCallEnter  1 MarginCallLeave  2 StopOutEnter  3 StopOutLeave,
//                            each (self, IMTAccount*, IMTConGroup*)
//   book sink (16 bytes):    0 OnBook(self, MTBook*)
//   group, symbol, automation, common and email sinks (48 bytes):
//                            0 Add(self, record*)  1 Update(self, record*)  2 Delete(self, record*)
//                            3 Clean(self, ulong id)  4 Sync(self)

/// <summary> Native order book snapshot handed to CIMTBookSink.OnBook (this project's layout). </summary>
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)] // UTF-16 symbol, also for Marshal.PtrToStructure
public unsafe struct MTBook { public fixed char symbol[32]; public long datetime_msc; }

namespace QuasaVo.MT5CommonAPI
{
    public unsafe struct IMTAccount { public void** lpVtbl; }
    public unsafe struct IMTAttachment { public void** lpVtbl; }
    public unsafe struct IMTCertificate { public void** lpVtbl; }
    public unsafe struct IMTClient { public void** lpVtbl; }
    public unsafe struct IMTComment { public void** lpVtbl; }
    public unsafe struct IMTConAutoAction { public void** lpVtbl; }
    public unsafe struct IMTConAutoCondition { public void** lpVtbl; }
    public unsafe struct IMTConAutoParam { public void** lpVtbl; }
    public unsafe struct IMTConAutomation { public void** lpVtbl; }
    public unsafe struct IMTConCommTier { public void** lpVtbl; }
    public unsafe struct IMTConCommission { public void** lpVtbl; }
    public unsafe struct IMTConCommon { public void** lpVtbl; }
    public unsafe struct IMTConCondition { public void** lpVtbl; }
    public unsafe struct IMTConEmail { public void** lpVtbl; }
    public unsafe struct IMTConFeeder { public void** lpVtbl; }
    public unsafe struct IMTConFeederModule { public void** lpVtbl; }
    public unsafe struct IMTConFeederTranslate { public void** lpVtbl; }
    public unsafe struct IMTConFirewall { public void** lpVtbl; }
    public unsafe struct IMTConGateway { public void** lpVtbl; }
    public unsafe struct IMTConGatewayModule { public void** lpVtbl; }
    public unsafe struct IMTConGatewayTranslate { public void** lpVtbl; }
    public unsafe struct IMTConGroup { public void** lpVtbl; }
    public unsafe struct IMTConGroupSymbol { public void** lpVtbl; }
    public unsafe struct IMTConHistorySync { public void** lpVtbl; }
    public unsafe struct IMTConHoliday { public void** lpVtbl; }
    public unsafe struct IMTConManagerAccess { public void** lpVtbl; }
    public unsafe struct IMTConParam { public void** lpVtbl; }
    public unsafe struct IMTConPlugin { public void** lpVtbl; }
    public unsafe struct IMTConReport { public void** lpVtbl; }
    public unsafe struct IMTConReportModule { public void** lpVtbl; }
    public unsafe struct IMTConRoute { public void** lpVtbl; }
    public unsafe struct IMTConRouteDealer { public void** lpVtbl; }
    public unsafe struct IMTConSpread { public void** lpVtbl; }
    public unsafe struct IMTConSpreadLeg { public void** lpVtbl; }
    public unsafe struct IMTConSubscription { public void** lpVtbl; }
    public unsafe struct IMTConSubscriptionNews { public void** lpVtbl; }
    public unsafe struct IMTConSubscriptionSymbol { public void** lpVtbl; }
    public unsafe struct IMTConSymbol { public void** lpVtbl; }
    public unsafe struct IMTConTime { public void** lpVtbl; }
    public unsafe struct IMTConfirm { public void** lpVtbl; }
    public unsafe struct IMTDocument { public void** lpVtbl; }
    public unsafe struct IMTECNFilling { public void** lpVtbl; }
    public unsafe struct IMTECNHistoryDeal { public void** lpVtbl; }
    public unsafe struct IMTECNHistoryFilling { public void** lpVtbl; }
    public unsafe struct IMTECNHistoryMatching { public void** lpVtbl; }
    public unsafe struct IMTECNMatching { public void** lpVtbl; }
    public unsafe struct IMTECNProvider { public void** lpVtbl; }
    public unsafe struct IMTExecution { public void** lpVtbl; }
    public unsafe struct IMTExposure { public void** lpVtbl; }
    public unsafe struct IMTMail { public void** lpVtbl; }
    public unsafe struct IMTNews { public void** lpVtbl; }
    public unsafe struct IMTOrder { public void** lpVtbl; }
    public unsafe struct IMTSubscription { public void** lpVtbl; }
    public unsafe struct IMTSubscriptionHistory { public void** lpVtbl; }
    public unsafe struct IMTUser { public void** lpVtbl; }
    public unsafe struct IMTByteStream { public void** lpVtbl; }
    public unsafe struct IMTAccountArray { public void** lpVtbl; }
    public unsafe struct IMTSubscriptionArray { public void** lpVtbl; }
    public unsafe struct IMTSubscriptionHistoryArray { public void** lpVtbl; }
    public unsafe struct IMTConParamArray { public void** lpVtbl; }
    public unsafe struct NativeByteBuffer { public void** lpVtbl; }
    public unsafe struct IMTAccountSink { public void** lpVtbl; }
    public unsafe struct IMTBookSink { public void** lpVtbl; }
    public unsafe struct IMTConGroupSink { public void** lpVtbl; }
    public unsafe struct IMTConSymbolSink { public void** lpVtbl; }
    public unsafe struct IMTConAutomationSink { public void** lpVtbl; }
    public unsafe struct IMTConCommonSink { public void** lpVtbl; }
    public unsafe struct IMTConEmailSink { public void** lpVtbl; }

    public unsafe struct CNativeAccountSink { public void** lpVtbl; public void* MarginCallEnter, MarginCallLeave, StopOutEnter, StopOutLeave; }
    public unsafe struct CNativeBookSink { public void** lpVtbl; public void* Book; }
    public unsafe struct CNativeConGroupSink { public void** lpVtbl; public void* Add, Update, Delete, Clean, Sync; }
    public unsafe struct CNativeConSymbolSink { public void** lpVtbl; public void* Add, Update, Delete, Clean, Sync; }
    public unsafe struct CNativeConAutomationSink { public void** lpVtbl; public void* Add, Update, Delete, Clean, Sync; }
    public unsafe struct CNativeConCommonSink { public void** lpVtbl; public void* Add, Update, Delete, Clean, Sync; }
    public unsafe struct CNativeConEmailSink { public void** lpVtbl; public void* Add, Update, Delete, Clean, Sync; }
}
