using System.Text;
using System.Xml.Linq;
using QuasaVo.MT5CommonAPI;
using QuasaVo.MT5ManagerAPI;
using Xunit;

namespace Elviria.Tests;

// The MT5 custom-command path as 003 uses it (MAM_ViewModel Send / CreateMt5Manager / EnsureManagerLogin).
public class MT5ManagerTests : IClassFixture<TradeServerFixture>
{
    /// <summary>
    /// This opens St without closing it, because Command appends the body and then "&lt;/St&gt;".
    /// </summary>
    private const string Header = "<St><Ver>2</Ver><Own>LogonDataManager</Own><UID>0A1B</UID>";
    private readonly TradeServerFixture server;

    public MT5ManagerTests(TradeServerFixture server) => this.server = server;

    private static CIMTManagerAPI Create()
    {
        // res starts at OK_NONE so the check below shows that CreateManager set it to OK.
        MTRetCode res = MTRetCode.MT_RET_OK_NONE;
        uint version = 0;
        // The native library is loaded from the test output folder.
        Assert.Equal(MTRetCode.MT_RET_OK, SMTManagerAPIFactory.Initialize(AppContext.BaseDirectory));
        Assert.Equal(MTRetCode.MT_RET_OK, SMTManagerAPIFactory.GetVersion(ref version));
        // The manager is created for the version the factory reports.
        CIMTManagerAPI manager = SMTManagerAPIFactory.CreateManager(version, ref res);
        Assert.Equal(MTRetCode.MT_RET_OK, res);
        return manager;
    }

    private XElement Command(string body)
    {
        CIMTManagerAPI manager = Create();
        Assert.Equal(MTRetCode.MT_RET_OK, manager.Connect(server.Address, 1, "MANAGER_PASSWORD", null, 0, 5000));
        using CIMTByteStream pData = manager.CustomCreateStream(), pRetData = manager.CustomCreateStream();
        pData.AddStr(Header + body + "</St>");
        Assert.Equal(MTRetCode.MT_RET_OK, manager.CustomCommand(pData, pRetData));
        // Len covers the whole reply, so it is read in one call. The reply is UTF-16, like the
        // request AddStr wrote.
        byte[] reply = pRetData.Read(pRetData.Len(), out MTRetCode code);
        Assert.Equal(MTRetCode.MT_RET_OK, code);
        XElement st = XElement.Parse(Encoding.Unicode.GetString(reply));
        Assert.Equal("St", st.Name.LocalName);
        // The reply must keep the header's version 2.
        Assert.Equal("2", (string)st.Element("Ver"));
        return st;
    }

    [Fact]
    public void MLoginRequest_AnsweredWithMLoginResp()
    {
        XElement st = Command("<Cmd>MLOGIN_REQ</Cmd><MLog>17894</MLog><Pwd>MANAGER_PASSWORD</Pwd>");
        Assert.Equal("MLOGIN_RESP", (string)st.Element("Cmd"));
        Assert.Equal("TRUE", (string)st.Element("Res"));
    }
}
