// Stand-in for the game's ReadyScene file: ReadyMgr on "Ready" with its popup, which holds the item
// select page (its button leads on to the stage select page) and the stage select page (its button
// starts the game). The popup's close button (and Escape) goes back a page, or to the title.
using UnityEngine;

namespace Host
{
	public static class ReadyScene
	{
		public static void Build()
		{
			GameObject sound = Scenes.MakeSoundList();
			GameObject root = Scenes.MakeUIRoot("Ready");
			ReadyMgr ready = root.AddComponent<ReadyMgr>();

			Popup pop = MainScene.MakePopup<Popup>("Popup", root.transform, ready, "OnClickCloseButton");
			ready.popup = pop;

			GameObject items = Host.Build.Obj("ItemSelect", pop);
			Title(items, "Choose your boosters", "Elige tus potenciadores");
			Host.Build.Button("StageSelectBtn", items.transform, ready, "OnClickStageSelect").gameObject.AddComponent<LocalBtn>().spriteName = "ready_next_btn";
			ready.itemSelectPopup = items;

			GameObject stages = Host.Build.Obj("StageSelect", pop);
			Title(stages, "Choose a stage", "Elige una fase");
			Host.Build.Button("StartBtn", stages.transform, ready, "OnClickGameStart").gameObject.AddComponent<LocalBtn>().spriteName = "ready_start_btn";
			ready.stageSelectPopup = Host.Build.Hidden(stages);

			sound.SetActive(true);
			root.SetActive(true);
		}

		static void Title(GameObject page, string english, string spanish)
		{
			UILabel label = Host.Build.Label("Title", page.transform, english);
			label.gameObject.AddComponent<LocalLabel>().text = new string[] { english, spanish };
		}
	}
}
