/*
 * Shows one shop offer from an InfoDataCoin, with a diamond-priced layout and a cash-priced one
 * chosen by isSpriteDiamond. SetLayout fills the name, icon, price and badges, and UpdateLayout
 * redoes only the parts that can change; both call ReloadLocal on the data first. Cash offers hide
 * their whole GameObject while IsActiveByEvent is false. A once-a-second coroutine shows the time
 * left from GetCountDown and refreshes the element when it reaches zero; disabling or pausing
 * stops it and resuming restarts it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ElementIAP : MonoBehaviour 
{
	public GameObject objHot;
	public Text txtHot;

	// cho van de Diamond
	public GameObject objMore;
	public Text txtMore;
	
	public Text txtName;
	public Text txtQuantityRecieve;
	public Text txtPrice;
	public Text txtTime;

	public Image iconPrice;
	public Image icon;
	public Sprite spriteDiamond;
	public Sprite spriteDola;
	public Color colorGold;
	public Color colorDiamond;

	public Button btSelect;

	public InfoDataCoin infoData;

	/// <summary>
	/// Seconds left, seeded by SetCountDown and counted down locally by CountDownTimer.
	/// </summary>
	private double countDown;
	private void OnEnable()
	{
		// OnEnable can fire before SetLayout has given the element its data.
		if (infoData == null)
		{
			return;
		}
		UpdateLayout();
		
	}
	
	void OnDisable()
	{
		StopAllCoroutines();
	}
	
	void OnApplicationPause(bool isPauseGame)
	{
		// On resume the time is read again from infoData rather than continuing the local counter.
		if (!isPauseGame) 
		{
			SetCountDown();
		}
		else
		{
			StopAllCoroutines();
		}
	}

	public void SetLayout(InfoDataCoin infodata)
	{
		infoData = infodata;
		infoData.ReloadLocal();

		txtName.text = infoData.name;
		txtQuantityRecieve.text = infodata.numberRecieve.ToString();
		icon.sprite = infoData.icon;
		
		if (infodata.isSpriteDiamond)
		{
			
			iconPrice.enabled = true;
			iconPrice.sprite = spriteDiamond;
			SetCoinPrice();
			SetCoinNumber();
			// Diamond-priced offers colour the price by the player's balance and take their hot
			// badge from IsHot; the bonus badge is never shown for them.
			objHot.SetActive(infoData.IsHot());
			objMore.SetActive(false);
		}
		else 
		{
			iconPrice.enabled = false;
			txtPrice.text = infoData.priceString;
			txtQuantityRecieve.text = infodata.numberRecieve.ToString();
			Helper.ShowDebugColor(infoData.id,"ID diamond");
			// Badge by offer id: ids 2 to 4 show a bonus label, ids 5, 7 and 8 a value multiplier
			// on the hot badge, and any other id shows neither.
			switch (infoData.id)
			{
				case 2 :
					objHot.SetActive(false);
					objMore.SetActive(true);
					txtMore.text = "Bonus\n20%";
					break;
				case 3 :
					objHot.SetActive(false);
					objMore.SetActive(true);
					txtMore.text = "Bonus\n30%";
					break;
				case 4 :
					objHot.SetActive(false);
					objMore.SetActive(true);
					txtMore.text = "Bonus\n40%";
					break;
				case 5 :
					objHot.SetActive(true);
					objMore.SetActive(false);
					txtHot.text = "X4\nvalue";
					break;
				case 7 :
					objHot.SetActive(true);
					objMore.SetActive(false);
					txtHot.text = "X3\nvalue";
					break;
				case 8 :
					objHot.SetActive(true);
					objMore.SetActive(false);
					txtHot.text = "X2\nvalue";
					break;
				default :
					objHot.SetActive(false);
					objMore.SetActive(false);
					break;
			}
			// Deactivating the element runs OnDisable, which stops the timer, and the early return
			// skips SetCountDown; activating an inactive element runs OnEnable and so
			// UpdateLayout.
			if (!infoData.IsActiveByEvent())
			{
				gameObject.SetActive(false);
				return;
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
		SetCountDown();
		
	}

	public void ClickSelect()
	{
		if(infoData.isSpriteDiamond)
		{
			ClickSelectGold();
		}
		else
		{
			ClickSelectDiamond();
		}
	}

	private void ClickSelectGold()
	{
	}

	private void ClickSelectDiamond()
	{
	}



	
	public void UpdateLayout()
	{
		infoData.ReloadLocal();
		// Unlike SetLayout, the cash branch here only re-checks event visibility; name, price and
		// badges keep their earlier values.
		if (infoData.isSpriteDiamond)
		{
			iconPrice.enabled = true;
			iconPrice.sprite = spriteDiamond;
			SetCoinPrice();
			SetCoinNumber();
			objHot.SetActive(infoData.IsHot());
			
			
		}
		else
		{
			if (!infoData.IsActiveByEvent())
			{
				gameObject.SetActive(false);
				return;
			}
			else
			{
				gameObject.SetActive(true);
			}
		}
		SetCountDown();
	}
	public void SetCoinPrice()
	{
		int price = infoData.GetPrice();
		txtPrice.text = price.ToString();
		// The price turns red when it exceeds the player's diamond balance, e.g. price 50 with 30
		// diamonds; equal amounts stay white.
		if (price  > SceneUIController.instance.dataInventory.diamond)
		{
			txtPrice.color = Color.red;
		}
		else
		{
			txtPrice.color = Color.white;
		}
	}
	
	public void SetCoinNumber()
	{
		txtQuantityRecieve.text = infoData.GetQuantity().ToString();
	}
	//===================== set count down ================================
	public void SetCountDown()
	{
		// Stops any earlier timer so two never run at once; StartCoroutine needs an active
		// GameObject, hence the activeInHierarchy check, and with no time left the label is
		// hidden.
		StopAllCoroutines();
		countDown = infoData.GetCountDown();
		if (gameObject.activeInHierarchy && countDown > 0)
		{
			StartCoroutine(CountDownTimer());
		}
		else
		{
			txtTime.gameObject.SetActive(false);
		}
	}
	
	IEnumerator CountDownTimer()
	{
		txtTime.gameObject.SetActive(true);
		
		txtTime.text = Common.SecondToHourString(countDown);
		while (countDown > 0)
		{
			// Ticks once a second; after the tick that reaches 0 the label hides and UpdateLayout
			// refreshes the offer, which may start a new countdown.
			yield return new WaitForSeconds(1);
			countDown--;
			txtTime.text = Common.SecondToHourString(countDown);
		}
		txtTime.gameObject.SetActive(false);
		UpdateLayout();
	}
	
}
