/*
 * Delivers margin-call and stop-out enter and leave events for an account to a subclass. Each
 * private ...Native method receives raw account and group pointers, wraps them in new CIMTAccount
 * and CIMTConGroup objects and calls the matching virtual handler, which does nothing unless
 * overridden. Registration goes through RegisterNativeSink, and the private delegate types and
 * fields carry the native callback signatures.
 */
using System;

namespace QuasaVo.MT5CommonAPI
{
	public partial class CIMTAccountSink : AccountSinkHandle
	{
		private CIMTAccountSink.AccountMarginCallEnterDelegate m_mc_enter;

		private CIMTAccountSink.AccountMarginCallLeaveDelegate m_mc_leave;

		private CIMTAccountSink.AccountStopOutEnterDelegate m_so_enter;

		private CIMTAccountSink.AccountStopOutLeaveDelegate m_so_leave;

		public MTRetCode RegisterSink()
		{
			return this.RegisterNativeSink();
		}

		public unsafe IMTAccountSink* GetNative()
		{
			// Reinterprets the owned sink pointer as the interface pointer; it is null until
			// m_sink is set, since the base constructor nulls it.
			return (IMTAccountSink*)this.m_sink;
		}

		public virtual void OnAccountMarginCallEnter(CIMTAccount account, CIMTConGroup group)
		{
		}

		public virtual void OnAccountMarginCallLeave(CIMTAccount account, CIMTConGroup group)
		{
		}

		public virtual void OnAccountStopOutEnter(CIMTAccount account, CIMTConGroup group)
		{
		}

		public virtual void OnAccountStopOutLeave(CIMTAccount account, CIMTConGroup group)
		{
		}

		private unsafe void OnAccountMarginCallEnterNative(IMTAccount* account, IMTConGroup* group)
		{
			// Exceptions from a handler are swallowed silently, unlike the debug logging in the
			// other sinks, so they never reach the native caller.
			try
			{
				this.OnAccountMarginCallEnter(new CIMTAccount(account), new CIMTConGroup(group));
			}
			catch (Exception)
			{
			}
			// Keeps the sink reachable until the callback returns.
			GC.KeepAlive(this);
		}

		private unsafe void OnAccountMarginCallLeaveNative(IMTAccount* account, IMTConGroup* group)
		{
			try
			{
				this.OnAccountMarginCallLeave(new CIMTAccount(account), new CIMTConGroup(group));
			}
			catch (Exception)
			{
			}
			GC.KeepAlive(this);
		}

		private unsafe void OnAccountStopOutEnterNative(IMTAccount* account, IMTConGroup* group)
		{
			try
			{
				this.OnAccountStopOutEnter(new CIMTAccount(account), new CIMTConGroup(group));
			}
			catch (Exception)
			{
			}
			GC.KeepAlive(this);
		}

		private unsafe void OnAccountStopOutLeaveNative(IMTAccount* account, IMTConGroup* group)
		{
			try
			{
				this.OnAccountStopOutLeave(new CIMTAccount(account), new CIMTConGroup(group));
			}
			catch (Exception)
			{
			}
			GC.KeepAlive(this);
		}

		private unsafe delegate void AccountMarginCallEnterDelegate(IMTAccount* account, IMTConGroup* group);

		private unsafe delegate void AccountMarginCallLeaveDelegate(IMTAccount* account, IMTConGroup* group);

		private unsafe delegate void AccountStopOutEnterDelegate(IMTAccount* account, IMTConGroup* group);

		private unsafe delegate void AccountStopOutLeaveDelegate(IMTAccount* account, IMTConGroup* group);
	}
}
