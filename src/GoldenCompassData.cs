/*
 * Builds, once in a static constructor, a fixed lookup table of seven stages, each holding one
 * reward list that maps a reward id to a two-number range. GetData hands out the whole table, and
 * GetValueByKey reads one field of one stage and turns any lookup failure into null. All keys and
 * values are stored as object, so callers must pass boxed ints for stage numbers and cast results
 * back to Dictionary<object, object> and object[]. The shown code uses only static members and
 * nothing from the ScriptableObject base.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GoldenCompassData : ScriptableObject
{
    /// <summary>
    /// Filled only by the static constructor. It maps a stage number (a boxed int from 1 to 7) to a
    /// stage dictionary whose single key is "rewardIdList".
    /// </summary>
    private static Dictionary<object, object> data;
    /// <summary>
    /// Runs once, before the first use of any static member. An Add with a duplicate key would
    /// throw here, and the type would then fail on every use with TypeInitializationException.
    /// </summary>
    static GoldenCompassData()
    {
        // The whole table is assembled in this local and assigned to data only at the end.
        Dictionary<object, object> rewardIdStagesList = new Dictionary<object, object>();

        //关卡1
        Dictionary<object, object> stageRwList_1 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_1 = new Dictionary<object, object>();
        // Each value is an object[] of two boxed ints, a lower and an upper bound. Within every
        // stage the pairs run back to back from 1 to 1000 with no gap or overlap, so any whole
        // number in that span lies in exactly one pair; for example, 300 falls in 297..306 under
        // id 247.
        rewardIdList_1.Add(256, new object[] { 675, 704 });
        rewardIdList_1.Add(257, new object[] { 705, 721 });
        rewardIdList_1.Add(258, new object[] { 722, 724 });
        rewardIdList_1.Add(259, new object[] { 725, 891 });
        rewardIdList_1.Add(260, new object[] { 892, 970 });
        rewardIdList_1.Add(261, new object[] { 971, 1000 });
        // Here and in stages 3, 5 and 7, ids are added out of numeric order. Dictionary
        // enumeration order is not guaranteed, so nothing should depend on the order in which
        // entries come back.
        rewardIdList_1.Add(246, new object[] { 1, 296 });
        rewardIdList_1.Add(247, new object[] { 297, 306 });
        rewardIdList_1.Add(248, new object[] { 307, 309 });
        rewardIdList_1.Add(249, new object[] { 310, 323 });
        rewardIdList_1.Add(250, new object[] { 324, 353 });
        rewardIdList_1.Add(251, new object[] { 354, 393 });
        rewardIdList_1.Add(252, new object[] { 394, 512 });
        rewardIdList_1.Add(253, new object[] { 513, 515 });
        rewardIdList_1.Add(254, new object[] { 516, 634 });
        rewardIdList_1.Add(255, new object[] { 635, 674 });

        // The reward map is wrapped one level deeper under this string key, which callers pass as
        // the key argument of GetValueByKey.
        stageRwList_1.Add("rewardIdList", rewardIdList_1);
        // Stage keys are boxed ints, so a lookup with a long, a short or the string "1" will not
        // match.
        rewardIdStagesList.Add(1, stageRwList_1);
        //关卡2
        Dictionary<object, object> stageRwList_2 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_2 = new Dictionary<object, object>();
        // Each stage owns a block of 16 consecutive reward ids: stage 1 uses 246 to 261, stage 2
        // uses 262 to 277, and so on up to 357. No id therefore appears in two stages.
        rewardIdList_2.Add(262, new object[] { 1, 3 });
        rewardIdList_2.Add(263, new object[] { 4, 298 });
        rewardIdList_2.Add(264, new object[] { 299, 396 });
        rewardIdList_2.Add(265, new object[] { 397, 401 });
        rewardIdList_2.Add(266, new object[] { 402, 436 });
        rewardIdList_2.Add(267, new object[] { 437, 444 });
        rewardIdList_2.Add(268, new object[] { 445, 470 });
        rewardIdList_2.Add(269, new object[] { 471, 618 });
        rewardIdList_2.Add(270, new object[] { 619, 631 });
        rewardIdList_2.Add(271, new object[] { 632, 699 });
        rewardIdList_2.Add(272, new object[] { 700, 734 });
        rewardIdList_2.Add(273, new object[] { 735, 758 });
        rewardIdList_2.Add(274, new object[] { 759, 784 });
        rewardIdList_2.Add(275, new object[] { 785, 853 });
        rewardIdList_2.Add(276, new object[] { 854, 866 });
        rewardIdList_2.Add(277, new object[] { 867, 1000 });
        stageRwList_2.Add("rewardIdList", rewardIdList_2);
        rewardIdStagesList.Add(2, stageRwList_2);
        //关卡3
        Dictionary<object, object> stageRwList_3 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_3 = new Dictionary<object, object>();
        rewardIdList_3.Add(288, new object[] { 814, 819 });
        rewardIdList_3.Add(289, new object[] { 820, 823 });
        rewardIdList_3.Add(290, new object[] { 824, 836 });
        rewardIdList_3.Add(291, new object[] { 837, 865 });
        rewardIdList_3.Add(292, new object[] { 866, 905 });
        rewardIdList_3.Add(293, new object[] { 906, 1000 });
        rewardIdList_3.Add(278, new object[] { 1, 140 });
        rewardIdList_3.Add(279, new object[] { 141, 153 });
        rewardIdList_3.Add(280, new object[] { 154, 179 });
        rewardIdList_3.Add(281, new object[] { 180, 214 });
        rewardIdList_3.Add(282, new object[] { 215, 309 });
        rewardIdList_3.Add(283, new object[] { 310, 554 });
        rewardIdList_3.Add(284, new object[] { 555, 676 });
        rewardIdList_3.Add(285, new object[] { 677, 733 });
        rewardIdList_3.Add(286, new object[] { 734, 755 });
        rewardIdList_3.Add(287, new object[] { 756, 813 });
        stageRwList_3.Add("rewardIdList", rewardIdList_3);
        rewardIdStagesList.Add(3, stageRwList_3);
        //关卡4
        Dictionary<object, object> stageRwList_4 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_4 = new Dictionary<object, object>();
        // The widths vary per id: 1..100 covers 100 values, while 521..523 covers only 3.
        rewardIdList_4.Add(294, new object[] { 1, 100 });
        rewardIdList_4.Add(295, new object[] { 101, 202 });
        rewardIdList_4.Add(296, new object[] { 203, 269 });
        rewardIdList_4.Add(297, new object[] { 270, 291 });
        rewardIdList_4.Add(298, new object[] { 292, 359 });
        rewardIdList_4.Add(299, new object[] { 360, 370 });
        rewardIdList_4.Add(300, new object[] { 371, 400 });
        rewardIdList_4.Add(301, new object[] { 401, 520 });
        rewardIdList_4.Add(302, new object[] { 521, 523 });
        rewardIdList_4.Add(303, new object[] { 524, 558 });
        rewardIdList_4.Add(304, new object[] { 559, 633 });
        rewardIdList_4.Add(305, new object[] { 634, 733 });
        rewardIdList_4.Add(306, new object[] { 734, 835 });
        rewardIdList_4.Add(307, new object[] { 836, 905 });
        rewardIdList_4.Add(308, new object[] { 906, 930 });
        rewardIdList_4.Add(309, new object[] { 931, 1000 });
        stageRwList_4.Add("rewardIdList", rewardIdList_4);
        rewardIdStagesList.Add(4, stageRwList_4);
        //关卡5
        Dictionary<object, object> stageRwList_5 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_5 = new Dictionary<object, object>();
        rewardIdList_5.Add(320, new object[] { 710, 831 });
        rewardIdList_5.Add(321, new object[] { 832, 898 });
        rewardIdList_5.Add(322, new object[] { 899, 920 });
        rewardIdList_5.Add(323, new object[] { 921, 988 });
        rewardIdList_5.Add(324, new object[] { 989, 994 });
        rewardIdList_5.Add(325, new object[] { 995, 1000 });
        rewardIdList_5.Add(310, new object[] { 1, 11 });
        rewardIdList_5.Add(311, new object[] { 12, 22 });
        rewardIdList_5.Add(312, new object[] { 23, 169 });
        rewardIdList_5.Add(313, new object[] { 170, 291 });
        rewardIdList_5.Add(314, new object[] { 292, 358 });
        rewardIdList_5.Add(315, new object[] { 359, 380 });
        rewardIdList_5.Add(316, new object[] { 381, 510 });
        rewardIdList_5.Add(317, new object[] { 511, 536 });
        rewardIdList_5.Add(318, new object[] { 537, 562 });
        rewardIdList_5.Add(319, new object[] { 563, 709 });
        stageRwList_5.Add("rewardIdList", rewardIdList_5);
        rewardIdStagesList.Add(5, stageRwList_5);

        // Stages 6 and 7 follow the same layout as the commented stages above.
        Dictionary<object, object> stageRwList_6 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_6 = new Dictionary<object, object>();
        rewardIdList_6.Add(326, new object[] { 1, 250 });
        rewardIdList_6.Add(327, new object[] { 251, 382 });
        rewardIdList_6.Add(328, new object[] { 383, 395 });
        rewardIdList_6.Add(329, new object[] { 396, 408 });
        rewardIdList_6.Add(330, new object[] { 409, 475 });
        rewardIdList_6.Add(331, new object[] { 476, 497 });
        rewardIdList_6.Add(332, new object[] { 498, 523 });
        rewardIdList_6.Add(333, new object[] { 524, 549 });
        rewardIdList_6.Add(334, new object[] { 550, 618 });
        rewardIdList_6.Add(335, new object[] { 619, 624 });
        rewardIdList_6.Add(336, new object[] { 625, 679 });
        rewardIdList_6.Add(337, new object[] { 680, 734 });
        rewardIdList_6.Add(338, new object[] { 735, 740 });
        rewardIdList_6.Add(339, new object[] { 741, 743 });
        rewardIdList_6.Add(340, new object[] { 744, 850 });
        rewardIdList_6.Add(341, new object[] { 851, 1000 });
        stageRwList_6.Add("rewardIdList", rewardIdList_6);
        rewardIdStagesList.Add(6, stageRwList_6);

        Dictionary<object, object> stageRwList_7 = new Dictionary<object, object>();
        Dictionary<object, object> rewardIdList_7 = new Dictionary<object, object>();
        rewardIdList_7.Add(352, new object[] { 745, 756 });
        rewardIdList_7.Add(353, new object[] { 757, 759 });
        rewardIdList_7.Add(354, new object[] { 760, 771 });
        rewardIdList_7.Add(355, new object[] { 772, 805 });
        rewardIdList_7.Add(356, new object[] { 806, 850 });
        rewardIdList_7.Add(357, new object[] { 851, 1000 });
        rewardIdList_7.Add(342, new object[] { 1, 250 });
        rewardIdList_7.Add(343, new object[] { 251, 384 });
        rewardIdList_7.Add(344, new object[] { 385, 453 });
        rewardIdList_7.Add(345, new object[] { 454, 477 });
        rewardIdList_7.Add(346, new object[] { 478, 546 });
        rewardIdList_7.Add(347, new object[] { 547, 553 });
        rewardIdList_7.Add(348, new object[] { 554, 557 });
        rewardIdList_7.Add(349, new object[] { 558, 665 });
        rewardIdList_7.Add(350, new object[] { 666, 710 });
        rewardIdList_7.Add(351, new object[] { 711, 744 });
        stageRwList_7.Add("rewardIdList", rewardIdList_7);
        rewardIdStagesList.Add(7, stageRwList_7);

        // Publishing the finished table in one assignment keeps data null until every stage is in
        // place.
        data = rewardIdStagesList;
    }

    /// <summary>
    /// Returns the live shared dictionary, not a copy, so any change a caller makes is seen by
    /// every later caller of GetData and GetValueByKey.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Looks up the stage by id, then the key inside it. GetValueByKey(3, "rewardIdList") yields
    /// the stage 3 reward map, while GetValueByKey(8, "rewardIdList") or any other key returns
    /// null.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            // A null id throws ArgumentNullException, an unknown id or key throws
            // KeyNotFoundException, and a non-dictionary entry throws InvalidCastException; all of
            // these reach the catch below.
            Dictionary<object, object> Sights = (Dictionary<object, object>)data[id];
            return Sights[key];
        }
        catch (Exception)
        {
            // Null therefore means missing or unreadable, and callers cannot tell which case
            // occurred.
            return null;
        }
    }
}
