/*
 * Search dialog shown inside the space panel: Open fetches or creates it, wires its search and
 * close buttons by full path, and keeps its transform in a shared field used by Close and the
 * handlers.
 */
using UnityEngine;

public class SpaceSearch {
	static Transform panelTr = null;

	public static void Open() {
		panelTr = UIManager.GetOrCreateUI("/UIRoot/Camera/Stretch/StretchPanel/SpacePanel", "SearchPanel", "UI/Space/SearchStar");

		Transform buttonTr = panelTr.Find("Button");
		UIEventSender searchStarButtonSender = buttonTr.gameObject.AddComponent<UIEventSender>();
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(buttonTr), OnClickSearch);

		Transform closeTr = panelTr.Find("Close");
		UIEventSender evtSender = closeTr.gameObject.AddComponent<UIEventSender>();
		UIEventManager.RegisterClickEvent(UtilUnity.GetFullPath(closeTr), OnClickClose);
	}

	public static void Close() {
		UIManager.DestoryUI(panelTr);
	}

	/// <summary>
	/// Reads the typed text from the input's label. An empty keyword shows a tip and keeps the
	/// dialog open; any other keyword closes it.
	/// </summary>
	static void OnClickSearch(object param) {
		Transform inputTr = panelTr.Find("Input");
		UIInput input = inputTr.gameObject.GetComponent<UIInput>();
		string keyWord = input.label.text;
		if(string.IsNullOrEmpty(keyWord)) {
			TinyTip.ShowTips("搜索关键字不能为空");
			return;
		}

		Close();
	}

	static void OnClickClose(object param) {
		Close();
	}

    
}
