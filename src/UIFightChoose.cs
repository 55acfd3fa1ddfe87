/*
 * Lists the scene-hierarchy paths of the "FightChoose" panel and maps the clickable ones to
 * FightChooseCtrl handlers. Each PATH constant is its parent PATH plus "/" and the child NAME, so
 * the whole tree hangs from PATH_FIGHTCHOOSE_PANEL. Under the panel sit a "main" subtree and a
 * "reward" subtree, and an "fb" subtree sits inside "main". clickEventTable is keyed by these full
 * path strings, and Hashtable compares string keys by value, so a lookup hits only when the caller
 * supplies exactly the same text. Constants without a table entry are paths with no click handler
 * here.
 */
using UnityEngine;
using System.Collections;

public class UIFightChoose
{
        #region FightChoose
        /// <summary>
        /// Root of every other path. Renaming the panel object only needs NAME_FIGHTCHOOSE_PANEL
        /// changed, since every PATH constant is composed from it.
        /// </summary>
        public const string NAME_FIGHTCHOOSE_PANEL = "FightChoose";
        public const string PATH_FIGHTCHOOSE_PANEL = "/UIRoot/Camera/Stretch/StretchPanel/" + NAME_FIGHTCHOOSE_PANEL;

        public const string NAME_FIGHTCHOOSE_MAIN = "main";
        public const string PATH_FIGHTCHOOSE_MAIN = PATH_FIGHTCHOOSE_PANEL + "/" + NAME_FIGHTCHOOSE_MAIN;

        /// <summary>
        /// The name "close" is reused by NAME_FIGHTCHOOSE_REWARD_CLOSE. The paths end in
        /// "/main/close" and "/reward/close", so they stay separate table keys.
        /// </summary>
        public const string NAME_FIGHTCHOOSE_CLOSE = "close";
        public const string PATH_FIGHTCHOOSE_CLOSE = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_CLOSE;

        public const string NAME_FIGHTCHOOSE_RANK_SEARCH_BTN = "RankSearchBtn";
        public const string PATH_FIGHTCHOOSE_RANK_SEARCH_BTN = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_RANK_SEARCH_BTN;

        /// <summary>
        /// jungong, rankname and leftfight sit directly under main and have no entry in
        /// clickEventTable.
        /// </summary>
        public const string NAME_FIGHTCHOOSE_JUNGONG = "jungong";
        public const string PATH_FIGHTCHOOSE_JUNGONG = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_JUNGONG;

        public const string NAME_FIGHTCHOOSE_RANKNAME = "rankname";
        public const string PATH_FIGHTCHOOSE_RANKNAME = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_RANKNAME;

        public const string NAME_FIGHTCHOOSE_LEFTFIGHT = "leftfight";
        public const string PATH_FIGHTCHOOSE_LEFTFIGHT = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_LEFTFIGHT;

        public const string NAME_FIGHTCHOOSE_RANDOM_SEARCH = "randomsearch";
        public const string PATH_FIGHTCHOOSE_RANDOM_SEARCH = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH;

        public const string NAME_FIGHTCHOOSE_RANDOM_SEARCH_BTN = "RandomSearchBtn";
        /// <summary>
        /// Composed from PATH_FIGHTCHOOSE_MAIN and NAME_FIGHTCHOOSE_RANDOM_SEARCH instead of
        /// PATH_FIGHTCHOOSE_RANDOM_SEARCH, but the text is the same:
        /// "/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/RandomSearchBtn".
        /// </summary>
        public const string PATH_FIGHTCHOOSE_RANDOM_SEARCH_BTN = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH_BTN;

        /// <summary>
        /// The icon and randomsearchcost nodes share the randomsearch parent with the button but
        /// receive no click handler.
        /// </summary>
        public const string NAME_FIGHTCHOOSE_RANDOM_SEARCH_ICON = "icon";
        public const string PATH_FIGHTCHOOSE_RANDOM_SEARCH_ICON = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH_ICON;

        public const string NAME_FIGHTCHOOSE_RANDOM_SEARCH_COST = "randomsearchcost";
        public const string PATH_FIGHTCHOOSE_RANDOM_SEARCH_COST = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH + "/" + NAME_FIGHTCHOOSE_RANDOM_SEARCH_COST;


        /// <summary>
        /// Parent of chapter, title, star, content, left, right and desc, all of which are composed
        /// from PATH_FIGHTCHOOSE_FB.
        /// </summary>
        public const string NAME_FIGHTCHOOSE_FB = "fb";
        public const string PATH_FIGHTCHOOSE_FB = PATH_FIGHTCHOOSE_MAIN + "/" + NAME_FIGHTCHOOSE_FB;

        public const string NAME_FIGHTCHOOSE_CHAPTER = "chapter";
        public const string PATH_FIGHTCHOOSE_CHAPTER = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_CHAPTER;

        public const string NAME_FIGHTCHOOSE_TITLE = "title";
        public const string PATH_FIGHTCHOOSE_TITLE = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_TITLE;

        public const string NAME_FIGHTCHOOSE_STAR = "star";
        public const string PATH_FIGHTCHOOSE_STAR = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_STAR;

        public const string NAME_FIGHTCHOOSE_GIFT10 = "gift10star";
        /// <summary>
        /// Gift paths go through star, so this one ends in "/main/fb/star/gift10star". The 20 and
        /// 30 variants differ only in the last segment.
        /// </summary>
        public const string PATH_FIGHTCHOOSE_GIFT10 = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_STAR + "/" + NAME_FIGHTCHOOSE_GIFT10;

        public const string NAME_FIGHTCHOOSE_GIFT20 = "gift20star";
        public const string PATH_FIGHTCHOOSE_GIFT20 = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_STAR + "/" + NAME_FIGHTCHOOSE_GIFT20;

        public const string NAME_FIGHTCHOOSE_GIFT30 = "gift30star";
        public const string PATH_FIGHTCHOOSE_GIFT30 = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_STAR + "/" + NAME_FIGHTCHOOSE_GIFT30;


        public const string NAME_FIGHTCHOOSE_CURSTAR = "curstar";
        /// <summary>
        /// curstar is a sibling of the gift nodes under star but has no click handler.
        /// </summary>
        public const string PATH_FIGHTCHOOSE_CURSTAR = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_STAR + "/" + NAME_FIGHTCHOOSE_CURSTAR;

        /// <summary>
        /// The name holds a slash, so it spans two levels, content and then View. The fuben paths
        /// below sit inside View, for example ".../main/fb/content/View/fuben0".
        /// </summary>
        public const string NAME_FIGHTCHOOSE_CONTENT = "content/View";
        public const string PATH_FIGHTCHOOSE_CONTENT = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_CONTENT;

        /// <summary>
        /// Ten slots, fuben0 to fuben9, each mapped to its own handler in clickEventTable. Adding a
        /// slot needs a NAME and PATH pair here plus a table entry.
        /// </summary>
        public const string NAME_FIGHTCHOOSE_FUBEN0 = "fuben0";
        public const string PATH_FIGHTCHOOSE_FUBEN0 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN0;

        public const string NAME_FIGHTCHOOSE_FUBEN1 = "fuben1";
        public const string PATH_FIGHTCHOOSE_FUBEN1 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN1;

        public const string NAME_FIGHTCHOOSE_FUBEN2 = "fuben2";
        public const string PATH_FIGHTCHOOSE_FUBEN2 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN2;

        public const string NAME_FIGHTCHOOSE_FUBEN3 = "fuben3";
        public const string PATH_FIGHTCHOOSE_FUBEN3 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN3;

        public const string NAME_FIGHTCHOOSE_FUBEN4 = "fuben4";
        public const string PATH_FIGHTCHOOSE_FUBEN4 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN4;

        public const string NAME_FIGHTCHOOSE_FUBEN5 = "fuben5";
        public const string PATH_FIGHTCHOOSE_FUBEN5 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN5;


        public const string NAME_FIGHTCHOOSE_FUBEN6 = "fuben6";
        public const string PATH_FIGHTCHOOSE_FUBEN6 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN6;

        public const string NAME_FIGHTCHOOSE_FUBEN7 = "fuben7";
        public const string PATH_FIGHTCHOOSE_FUBEN7 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN7;

        public const string NAME_FIGHTCHOOSE_FUBEN8 = "fuben8";
        public const string PATH_FIGHTCHOOSE_FUBEN8 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN8;

        public const string NAME_FIGHTCHOOSE_FUBEN9 = "fuben9";
        public const string PATH_FIGHTCHOOSE_FUBEN9 = PATH_FIGHTCHOOSE_CONTENT + "/" + NAME_FIGHTCHOOSE_FUBEN9;

        public const string NAME_FIGHTCHOOSE_LEFT = "left";
        /// <summary>
        /// left and right sit directly under fb, beside content rather than inside it.
        /// </summary>
        public const string PATH_FIGHTCHOOSE_LEFT = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_LEFT;

        public const string NAME_FIGHTCHOOSE_RIGHT = "right";
        public const string PATH_FIGHTCHOOSE_RIGHT = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_RIGHT;

        public const string NAME_FIGHTCHOOSE_DESC = "desc";
        /// <summary>
        /// desc has no click handler.
        /// </summary>
        public const string PATH_FIGHTCHOOSE_DESC = PATH_FIGHTCHOOSE_FB + "/" + NAME_FIGHTCHOOSE_DESC;
        #endregion
        #region FightChooseReward
        /// <summary>
        /// The reward subtree is a sibling of main, directly under the panel, so its paths skip
        /// "/main".
        /// </summary>
        public const string NAME_FIGHTCHOOSE_REWARD = "reward";
        public const string PATH_FIGHTCHOOSE_REWARD = PATH_FIGHTCHOOSE_PANEL + "/" + NAME_FIGHTCHOOSE_REWARD;

        public const string NAME_FIGHTCHOOSE_REWARD_CLOSE = "close";
        public const string PATH_FIGHTCHOOSE_REWARD_CLOSE = PATH_FIGHTCHOOSE_REWARD + "/" + NAME_FIGHTCHOOSE_REWARD_CLOSE;

        public const string NAME_FIGHTCHOOSE_REWARD_GET = "GetBtn";
        /// <summary>
        /// GetBtn and the reward close button both map to handlers in clickEventTable.
        /// </summary>
        public const string PATH_FIGHTCHOOSE_REWARD_GET = PATH_FIGHTCHOOSE_REWARD + "/" + NAME_FIGHTCHOOSE_REWARD_GET;
        #endregion

        /// <summary>
        /// Keys are full paths and values are handler delegates. The collection initializer calls
        /// Add for each pair, so two equal keys would throw ArgumentException while the static
        /// field initializes. That surfaces as a TypeInitializationException on first use of the
        /// class, so every key must stay distinct.
        /// </summary>
        public static Hashtable clickEventTable = new Hashtable()
        {
            { PATH_FIGHTCHOOSE_CLOSE,new UIStaticEvent.EventHandler(FightChooseCtrl.OnCloseBtnClicked) },
            { PATH_FIGHTCHOOSE_LEFT,new UIStaticEvent.EventHandler(FightChooseCtrl.OnLeftBtnClicked)},
            { PATH_FIGHTCHOOSE_RIGHT,new UIStaticEvent.EventHandler(FightChooseCtrl.OnRightBtnClicked)},
            { PATH_FIGHTCHOOSE_GIFT10,new UIStaticEvent.EventHandler(FightChooseCtrl.OnGift10Clicked)},
            { PATH_FIGHTCHOOSE_GIFT20,new UIStaticEvent.EventHandler(FightChooseCtrl.OnGift20Clicked)},
            { PATH_FIGHTCHOOSE_GIFT30,new UIStaticEvent.EventHandler(FightChooseCtrl.OnGift30Clicked)},
            { PATH_FIGHTCHOOSE_RANK_SEARCH_BTN,new UIStaticEvent.EventHandler(FightChooseCtrl.OnRankSearchBtnClicked)},
            { PATH_FIGHTCHOOSE_RANDOM_SEARCH_BTN,new UIStaticEvent.EventHandler(FightChooseCtrl.OnRandomSearchBtnClicked)},

            { PATH_FIGHTCHOOSE_FUBEN0,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben0Clicked)},
            { PATH_FIGHTCHOOSE_FUBEN1,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben1Clicked)},
            { PATH_FIGHTCHOOSE_FUBEN2,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben2Clicked)},
              { PATH_FIGHTCHOOSE_FUBEN3,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben3Clicked)},
                { PATH_FIGHTCHOOSE_FUBEN4,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben4Clicked)},
                  { PATH_FIGHTCHOOSE_FUBEN5,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben5Clicked)},
                    { PATH_FIGHTCHOOSE_FUBEN6,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben6Clicked)},
                      { PATH_FIGHTCHOOSE_FUBEN7,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben7Clicked)},
                        { PATH_FIGHTCHOOSE_FUBEN8,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben8Clicked)},
                          { PATH_FIGHTCHOOSE_FUBEN9,new UIStaticEvent.EventHandler(FightChooseCtrl.OnFuben9Clicked)},
            { PATH_FIGHTCHOOSE_REWARD_CLOSE,new UIStaticEvent.EventHandler(FightChooseCtrl.OnRewardCloseClicked)},
             { PATH_FIGHTCHOOSE_REWARD_GET,new UIStaticEvent.EventHandler(FightChooseCtrl.OnRewardGetClicked)},
        };
}
