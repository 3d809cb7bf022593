// The SOLDEDEX scene, the lottery page: a canvas with UIManager (the web view's bottom margin leaves room
// for the banner), the web view with SOLDEDEXWebView, and the back button to the menu.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildSoldedex()
		{
			var root = Kit.Canvas("SOLDEDEX").transform;

			var content = Kit.Make("Content", root).transform;
			var banner = Kit.Make("BannerPanel", root).transform;
			var uiManager = Kit.Add<UIManager>("UIManager", root);
			uiManager.mainPanel = (RectTransform)content;
			uiManager.bannerPanel = (RectTransform)banner;
			uiManager.background = (RectTransform)Kit.Image("Background", root).transform;

			Label("LotteryTitle", content, "menu_lottery");
			var webView = Kit.Add<SOLDEDEXWebView>("WebView", content);
			webView.wvo = webView.gameObject.AddComponent<WebViewObject>();
			Localized(Kit.Button("BackButton", content, "menu_back", webView.BackButton_OnClick));
		}
	}
}
