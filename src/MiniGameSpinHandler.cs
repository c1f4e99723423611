/*
 * Sends a spin request of a given type under code 70; when the code-70 reply arrives, the handler
 * closes the waiting panel, passes the parsed reply to the connector's spin callback and marks the
 * spin timeout as succeeded.
 */
using UnifiedNetwork;
using UnityEngine;

public class MiniGameSpinHandler : AbstractHandler
{
    MiniGameOutbound miniSpinOutbound;
    public MiniGameSpinHandler(Connector connector) : base(connector)
    {
        this.miniSpinOutbound = new MiniGameOutbound();

        RegisterAllReceiver();
    }
    public void RegisterAllReceiver()
    {
        RegisterReceiver(70, new MiniGameSpinInbound(), OnReceiveDataSpin);
    }

    public void SpinNow(int type)
    {
        WaitingRequest.Instance.ShowWaitingRequest();
        MiniGameOutbound miniSpinOutbound = new MiniGameOutbound();
        // The type is narrowed to short, so values outside -32768 to 32767 wrap.
        miniSpinOutbound.type = (short)type;
        connector.Send(70, miniSpinOutbound);

        TimeOutController.instance.StartCountTimeOut("TimeOut_Minispin", "TimeOut_SpinNow");

    }
    public void OnReceiveDataSpin(Inbound abstractInbound)
    {
        WaitingRequest.Instance.ClosePanel();
        MiniGameSpinInbound miniGameInbound = (MiniGameSpinInbound)abstractInbound;
        // If callBackRecieveSpin is null, Invoke throws and the timeout below is not cleared.
        GameManager.instance.gameConnector.callBackRecieveSpin.Invoke(miniGameInbound);
        TimeOutController.instance.RequestServerSuccess("TimeOut_Minispin", "TimeOut_SpinNow_sucess");
    }
}
