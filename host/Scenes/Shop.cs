// The host's scene table, the shop (in Main) (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Scenes
{
	// The shop popup (hidden until shown): its title, the coin and gem tabs, each with a featured slot
	// and a grid the cards are put in, and the card prefab it builds one card a product from.
	static void ShopScreens()
	{
		UIIAPShop shop = Add<UIIAPShop>("Shop");
		shop.root = Obj("ShopPopup", shop.gameObject);
		shop.root.SetActive(false);
		shop.name = Obj("Title", shop.root, typeof(Text)).GetComponent<Text>();
		shop.CoinPanel = Obj("CoinPanel", shop.root);
		shop.GemPanel = Obj("GemPanel", shop.root);
		shop.IAPTypeCards = new IAPCARDS
		{
			IAPCoinPanelRoot = Obj("CoinFeatured", shop.CoinPanel),
			IAPCoinGridRoot = Obj("CoinGrid", shop.CoinPanel),
			IAPGemPanelRoot = Obj("GemFeatured", shop.GemPanel),
			IAPGemGridRoot = Obj("GemGrid", shop.GemPanel)
		};
		shop.IAPContent = IAPCard();
		// Below the coin and gem counters, so a reward's effect has a way to fly to them.
		shop.root.transform.localPosition = new Vector3(0f, -300f, 0f);
	}

	/// <summary>
	/// The shop card prefab: its name, art, reward and price texts, the tags and buttons its product
	/// turns on (hidden until then), the video timer and three video step marks; its own meTimer.
	/// </summary>
	static GameObject IAPCard()
	{
		GameObject card = Obj("IAPCard", null, typeof(UIIapCard), typeof(meTimer), typeof(Animator));
		UIIapCard c = card.GetComponent<UIIapCard>();
		c.cardName = Obj("CardName", card, typeof(Text)).GetComponent<Text>();
		c.CardImage = Obj("CardImage", card, typeof(Image)).GetComponent<Image>();
		c.CardImageTypes = new[] { new Sprite { name = "IAPCardArt" } };
		c.CardShadow = Obj("CardShadow", card, typeof(Image)).GetComponent<Image>();
		c.CurrentReward = Obj("Reward", card, typeof(Text)).GetComponent<Text>();
		c.SlashRoot = HiddenCardPart("SlashRoot", card);
		c.SlashReward = Obj("SlashReward", c.SlashRoot, typeof(Text)).GetComponent<Text>();
		c.isMostPopularTagImg = HiddenCardPart("MostPopularTag", card);
		c.isBestValueImg = HiddenCardPart("BestValueTag", card);
		c.isComboPackTagImg = HiddenCardPart("ComboPackTag", card);
		c.isAdImg = HiddenCardPart("AdTag", card);
		c.comboTag = HiddenCardPart("ComboTag", card);
		Obj("ComboAmount", c.comboTag, typeof(Text));
		c.PurchaseButton = HiddenCardPart("PurchaseButton", card);
		c.CardPriceRoot = HiddenCardPart("PriceRoot", card);
		c.iapPriceValue = Obj("Price", c.CardPriceRoot, typeof(Text)).GetComponent<Text>();
		c.slashPriceValue = Obj("SlashPrice", c.CardPriceRoot, typeof(Text)).GetComponent<Text>();
		c.slashPriceValue.gameObject.SetActive(false);
		c.VideoButton = HiddenCardPart("VideoButton", card);
		c.VideoTimer = HiddenCardPart("VideoTimer", card);
		c.timerVideotext = Obj("TimerText", c.VideoTimer, typeof(Text)).GetComponent<Text>();
		c.sliderImage = Obj("TimerSlider", c.VideoTimer, typeof(Slider)).GetComponent<Slider>();
		c.VideoStepsRoot = HiddenCardPart("VideoSteps", card);
		c.imageCollectedFill = new Image[3];
		for (int i = 0; i < c.imageCollectedFill.Length; i++)
			c.imageCollectedFill[i] = HiddenCardPart("Step" + (i + 1), c.VideoStepsRoot, typeof(Image)).GetComponent<Image>();
		return Engine.Prefab(card);
	}

	static GameObject HiddenCardPart(string name, GameObject parent, params Type[] components)
	{
		GameObject go = Obj(name, parent, components);
		go.SetActive(false);
		return go;
	}
}
