/*
 * Runs a rename panel. Start wires the back and confirm buttons, and ShowData clears the field and
 * loads the price. Confirming checks the name's length and the diamond balance, then sends a name
 * update request to the server. The reply arrives through callbackUpdateProfile, which is
 * subscribed only while the object is enabled. The strNewName and price fields carry state from
 * confirm to reply.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeNameController : MonoBehaviour {

	public ProfileController controller;
	[Space(10)]
	public Button btBack;
	public Button btConfirm;
	[Space(10)]
	public InputField txtField;
	[Space(10)]
	public Text txtPrice;
	[Space(10)]
	public GameObject gDiamond;
	[Space(10)]
	public Animator anim;

	/// <summary>
	/// Set only by ShowData, so ShowData must run before confirm or the balance check uses a stale
	/// or default zero price.
	/// </summary>
	int price;
    #region Code from Fill3v2
    string strNewName;

    #endregion EndCode
	void Start ()
	{
		btBack.onClick.AddListener(()=>
			ClickBack ()
		);

		btConfirm.onClick.AddListener(()=>
			ClickConfirm ()
		);
	}

    #region Code from Fill3v2
    void OnEnable ()
    {
        GameManager.instance.gameConnector.callbackUpdateProfile += HandleCallBackChangeName;
    }

    void OnDisable ()
    {
        GameManager.instance.gameConnector.callbackUpdateProfile -= HandleCallBackChangeName;
    }

    void ClickBack ()
	{
		controller.ClosePanelChangeName ();
	}

    void ClickConfirm()
    {
        strNewName = txtField.text;

        // Counts UTF-16 characters, so a 2-character name is rejected and a 12-character name is
        // accepted.
        if(txtField.text.Length < 3 || txtField.text.Length > 12)
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Your name must be 3-12 characters!");

        }
        else
        {
            if (controller.data.dataInventory.diamond < price)
            {
                DialogBehaviour.Instance.ShowDialog("MESSAGE", "Not enough diamonds! Get more?", () => {
                    SceneUIController.instance.CloseCanvasProfile();
                    SceneUIController.instance.OpenShopDiamond();
                }, null);
            }
            else
            {
                // The result comes back later through HandleCallBackChangeName, and nothing is
                // deducted here.
                GameManager.instance.gameConnector.requestServer.UpdateProfile(TypeUpdateProfile.NAME, 0, 0, strNewName);
            }
        }
    }

    void HandleCallBackChangeName(int returnCode)
    {
        if (returnCode == 0)
        {
            controller.data.dataInventory.UpdateName(strNewName);

            if(price > 0)
            {
                // Diamonds are deducted locally only after a zero return code, using the price
                // captured by ShowData.
                SceneUIController.instance.dataInventory.diamond -= price;
                SceneUIController.instance.dataInventory.UpdateDiamondAll();
            }

			controller.ChangeNameSuccess();
            controller.ClosePanelChangeName();

            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Change name successful!");

            GAManager.TrackEvent ("Profile", "Changename");
        }
        else
        {
            DialogBehaviour.Instance.ShowDialog("MESSAGE", "Change name failed!");
        }
    }
	#endregion EndCode

	public void ShowData()
	{
		txtField.text = string.Empty;

		gDiamond.SetActive (false);	
       
		price = controller.data.GetChangeNamePrice ();
		// A price of zero or less shows the free label with the diamond icon hidden.
		if (price <= 0) {
			txtPrice.fontSize = 22;
			txtPrice.text = "Free first time";
		} else {
			gDiamond.SetActive (true);
			txtPrice.fontSize = 28;
			txtPrice.text = price.ToString ();
		}

	}

	public void PlayAnimOpen()
	{
		if (anim != null) {
			anim.Play (0);
		}
	}

}
