/*
 * Sends a request for one campaign level under message code 30, showing a waiting panel and
 * starting a timeout; the constructor registers no receivers, and DataHandler registers the
 * code-30 receiver.
 */
using UnityEngine;
using UnifiedNetwork;
using SimpleJSON;

public class CampaignHandler : AbstractHandler
{
    public CampaignHandler(Connector connector) : base(connector)
    {
        this.campaignOutbound = new CampaignOutbound();

        RegisterAllReceiver();
    }

    CampaignOutbound campaignOutbound { get; set; }
    public void RegisterAllReceiver()
    {

    }

    public void GetData(int levelCampaing)
    {
        WaitingRequest.Instance.ShowWaitingRequest();
        // The cast to byte keeps only the low eight bits, so a level of 300 is sent as 44.
        campaignOutbound.levelCampaign = (byte)levelCampaing;
        connector.Send(30, campaignOutbound);

        TimeOutController.instance.StartCountTimeOut("TimeOut_Campaign", "TimeOut_GetLevelCampagin");
    }

    public void OnReceiveData(Inbound abstractInbound)
    {
    }
}
