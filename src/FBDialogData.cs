/*
 * Holds a fixed table of scripted text lines, each keyed by an id string of the form fuben_NN_MM,
 * and hands it out through two static accessors. The static constructor builds one small
 * Dictionary<object, object> per line with the keys content, position, who and icon. It adds each
 * one to an outer dictionary under its id, then publishes the finished outer dictionary through
 * the shared static field. GetData returns that same outer dictionary. GetValueByKey reads one
 * field of one line and turns any failed lookup or cast into null. Nothing has to be called first,
 * because the runtime runs the static constructor before either accessor is first used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Every member is static, so callers go through the class name and never need an instance of this
/// ScriptableObject subclass to reach the table.
/// </summary>
public class FBDialogData : ScriptableObject
{
    /// <summary>
    /// Outer table. The key is an id string such as "fuben_33_01" and the value is that line's
    /// inner Dictionary&lt;object, object&gt;. Both levels are typed as object, so values come back
    /// boxed and callers must cast: position unboxes to int and icon casts to object[]. It is
    /// assigned once, at the end of the static constructor, and shared by both accessors.
    /// </summary>
    private static Dictionary<object, object> data;
	/// <summary>
	/// Runs once, before the first access to any static member. Each block below follows the same
	/// steps: allocate a fresh inner dictionary, add its four fields, then add it to D1 under its
	/// id. Dictionary.Add throws ArgumentException on a key that is already present. An exception
	/// escaping here leaves the type unusable, and every later call to GetData or GetValueByKey
	/// then throws TypeInitializationException instead of returning data.
	/// </summary>
	static FBDialogData(){
// Local outer table that collects all entries. The accessors can reach it only after it is stored
// in the field after the last Add, so they see the table only once it is complete.
Dictionary<object, object> D1 = new Dictionary<object, object>();
// Reused for every entry and reassigned to a new dictionary before each block. Adding "content"
// again to the previous dictionary would throw on the duplicate key, and the previous dictionary
// is already stored in D1 and must keep its values.
Dictionary<object, object> D2;

// Entry fuben_33_01. Ids share the fuben_ prefix followed by two two-digit numbers. The middle
// number groups lines together, from 01 up to 60 in this file, and the last number counts lines
// within a group.
D2 = new Dictionary<object, object>();
// content is the text shown for the line, kept as one plain string. It may hold "\n" escapes that
// break the text inside a single entry, as fuben_33_02 below does.
D2.Add("content","阿克图尔斯·蒙斯克！你这个卑劣的联邦叛徒，今天是你的死期！");
// position is stored as a boxed int, and the values used in this file are 0 and 1. A reader must
// unbox the result as int; casting the object straight to long or float throws
// InvalidCastException.
D2.Add("position",0);
// who is the speaker label, stored as a string. This class never reads it, and it does not decide
// position or icon, which are written out separately in each block.
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
object[] icon = {"NonResourcesContaioner","10",512,519};
// icon is a four-element object[] in the order name string, numeric string, int, int; here that is
// "NonResourcesContaioner", "10", 512, 519. The note above lists the same four values with the two
// ints first. The note's order is not the array's order, and the array's order is what
// GetValueByKey hands back.
D2.Add("icon",icon);
// Adds the finished inner dictionary under its id. A second Add with an id already present would
// throw during type initialization. A new line therefore needs an id used nowhere in the file, and
// because some groups are split across distant blocks, the whole file has to be searched first.
D1.Add("fuben_33_01",D2);

// Entry fuben_33_03. From here on, icon gets its value through new object[]{...}, because the bare
// {...} initializer form is allowed only on the line where the local icon is declared.
D2 = new Dictionary<object, object>();
D2.Add("content","你……带着你的光明磊落，去死吧！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
// Each block creates its own array, so each inner dictionary owns a separate icon object. Changing
// an element of the array returned by GetValueByKey changes only that one entry, even though many
// entries hold equal values.
D2.Add("icon",icon);
// fuben_33_03 is added before fuben_33_02. The two-digit suffix, not the place of a block in this
// constructor, is what orders lines inside a group.
D1.Add("fuben_33_03",D2);

D2 = new Dictionary<object, object>();
// Holds one "\n" escape, so this single entry carries two lines of text.
D2.Add("content","呦……呦！瞧瞧是谁来了，联邦首席狗腿子——布鲁斯！哈哈哈哈！真是可笑！\n什么风把你这只狗吹来了？我做为叛军首领，再龌蹉，也比你们这些骗子的跟班要光明磊落！因为我们从来不手刃平民！");
D2.Add("position",0);
D2.Add("who","阿克图尔斯·蒙斯克");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Lookup by key does not depend on insertion order. Dictionary's enumeration order is unspecified,
// though, so code that walks GetData() and needs 01, 02, 03 order must sort the ids itself.
D1.Add("fuben_33_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","就是死，也是问心无愧的！\n总比你们这些双手沾满平民鲜血的狗杂种要好的多！");
D2.Add("position",0);
D2.Add("who","阿克图尔斯·蒙斯克");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 33 ends here, its four entries written in adjacent blocks. Other groups, such as 55 and
// 44, are split across distant blocks.
D1.Add("fuben_33_04",D2);

// Entry fuben_55_04, the first block written for group 55. Its other lines, fuben_55_02,
// fuben_55_01 and fuben_55_03, are added far below, so one group's lines cannot be found by
// reading nearby blocks.
D2 = new Dictionary<object, object>();
D2.Add("content","很简单，让我们灭亡！");
// position 1, the other of the two values used here. Lines switch between 0 and 1 from entry to
// entry, not per group.
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// Stored under fuben_55_04 even though fuben_55_01 to fuben_55_03 do not exist yet at this point.
// Nothing checks that a group's lower numbers are present.
D1.Add("fuben_55_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你看！那里有大家伙！地面部队作战，更要注意！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 08 is written in reverse, 03, 02 and then 01; the ids, not the block order, carry the
// sequence.
D1.Add("fuben_08_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这么多防空塔！空军作战一定失利！");
D2.Add("position",1);
// This who value is paired with the "13", 442, 511 icon rather than the "10", 512, 519 one above.
// Icons are copied into each block and not looked up from who, so changing one speaker's icon
// means editing every block with that who value.
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_08_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","又是人族叛徒与虫族的基地！大家小心行事！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_08_01, the last of the reversed group 08.
D1.Add("fuben_08_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","现在看来，你的决定，挺过瘾！至少我们又有战斗可以打了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 59 is written as 01, 03, 02, 05, 04 in adjacent blocks.
D1.Add("fuben_59_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","如果能和你这个混蛋一起战死，那更好！哈哈哈！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_59_03",D2);

D2 = new Dictionary<object, object>();
// position 1 with the "12", 512, 480 icon. Several different who values in this file share that
// combination, so icon alone does not identify a speaker.
D2.Add("content","哈哈，看来你天生就是当兵的料！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_59_02",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape, so this entry's text is split into two lines.
D2.Add("content","别自责，老伙计！谁都会犯错，但是你没有摒弃你的良心，所以我支持你，人类的同胞会支持你！\n决不向虫子低头！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_59_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","听着，布鲁斯！我觉得我把人类剩余的力量带进了深渊！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_59_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那么一定要夷为平地，不能留下任何弹坑！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 18 is written as 02, 03, 01.
D1.Add("fuben_18_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这……");
D2.Add("position",1);
D2.Add("who","坦克部队");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_18_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","玛尔·萨拉行星已经被虫子占领，我们只有把这里夷为平地，才能洗血之前的仇恨！");
D2.Add("position",1);
D2.Add("who","坦克部队");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_18_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","不然，我觉得我们的屁股会被戳成马蜂窝！不是吗？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 04 is written in reverse: 03, 02, 01.
D1.Add("fuben_04_03",D2);

D2 = new Dictionary<object, object>();
// The full-width brackets in this text are ordinary characters; nothing in this class parses or
// styles them.
D2.Add("content","地刺【无法攻击空中单位】！如果有飞行兵种，那就很简单了！");
D2.Add("position",1);
D2.Add("who","下士");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_04_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","好多地刺！这可怎么办？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_04_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们空中兵力攻击地刺，你们地面兵力攻击防空！");
D2.Add("position",1);
D2.Add("who","幽灵战机驾驶员");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// Group 05 starts with 04 and 05 here. Its 01 to 03 come after a block of group 52, so the five
// lines of this group are written in two places.
D1.Add("fuben_05_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","没错，彼此支援，多兵种配合！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_05_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那么我们看看这个基地，藏着什么秘密！\n人族守卫的神族基地，哈哈哈！有阴谋！");
D2.Add("position",1);
D2.Add("who","克莱尔");
//[512,480,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",512,480};
D2.Add("icon",icon);
// fuben_52_03 sits between group 05 blocks, and fuben_52_01 and fuben_52_02 are added much later.
// This has no effect at runtime because lookup uses the id alone.
D1.Add("fuben_52_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","地空火力网，看！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_05_01 is added after fuben_05_04 and fuben_05_05. The table holds no count per group, so a
// reader looking for the next line has to probe ids until a lookup returns null.
D1.Add("fuben_05_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","虫子的智商已经进化了！");
D2.Add("position",1);
D2.Add("who","幽灵战机驾驶员");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_05_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们得相出对策才是，硬拼不是聪明的办法！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_05_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我知道，但是这充分暴露了神族的野心！");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_55_02, the second block written for group 55, far from fuben_55_04.
D1.Add("fuben_55_02",D2);

D2 = new Dictionary<object, object>();
// The "\n" escape splits this text inside one entry, not across two ids.
D2.Add("content","正面攻击肯定得不偿失！出现秘籍的防御塔时，\n注意观察敌方的薄弱点！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 09 is written in order: 01, 02, 03.
D1.Add("fuben_09_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","比如后方或者侧翼？");
D2.Add("position",1);
D2.Add("who","下士");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_09_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","没错，突破薄弱点，再逐点击破！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_09_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","哈哈，接通吧，看看这混蛋要说些什么！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// First block of group 44, whose eight lines are added as 02, 01, 07, 05, 04, 06, 08, 03, mixed
// with groups 20, 34, 40, 07, 30 and others.
D1.Add("fuben_44_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","吉姆·雷诺上校请求与您通话，长官！是否接通？");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_44_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看看谁来了，一群虚伪，肥头大耳的骗子！");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// Group 20 begins here and is written as 01, 03, 02, 05, 04, 07, 06 in adjacent blocks.
D1.Add("fuben_20_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","呵呵，不用解释了，用男人的方式解决一切吧！");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_20_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","雷诺，放弃玛尔·萨拉，我感到很难过！不过……");
D2.Add("position",1);
D2.Add("who","戈登少将");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_20_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","老狗张嘴都可以数清楚有几颗牙，你呢？我没看到你的牙，哈哈哈，难道是我眼花了？");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_20_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","雷诺，这一切都是联邦委员会的决定，与将军无关！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_20_04",D2);

D2 = new Dictionary<object, object>();
// The parenthesised passage is part of the same content string; there is no separate field for
// such text.
D2.Add("content","（砰……哒哒，雷诺向你们开火）我说过，男人之间的事情，就用男人的方式解决！少废话！");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_20_07 comes before fuben_20_06. Neither Add depends on the other, since only the full id
// has to be unique.
D1.Add("fuben_20_07",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","好吧，伙计！镇定点，我们先搞清楚一些问题吧，我知道你们当时的处境，可是……");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_20_06",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","闭嘴！私通虫子的罪人，你将受到联邦的惩处！而我~就是那个执行人！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 34 starts with 04; 01 to 03 follow after one block of group 44.
D1.Add("fuben_34_04",D2);

D2 = new Dictionary<object, object>();
// Holds one "\n" escape inside the entry's text.
D2.Add("content","哦~！伙计，听我说，不是这样的！\n你知道，我的舰队，最近受到重创，已经完全今非昔比了，所以这才恳求你帮忙！");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_44_07 is added between group 34 blocks, far from fuben_44_02 and fuben_44_01.
D1.Add("fuben_44_07",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","狗杂种，离我们远点儿！");
D2.Add("position",0);
D2.Add("who","阿克图尔斯·蒙斯克");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_34_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","喂！客气点，可耻的叛徒，上次让你跑掉，纯属意外。");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_34_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","就凭你们这些骗子的狗腿子，也想抓到我？真是蠢货！");
D2.Add("position",0);
D2.Add("who","阿克图尔斯·蒙斯克");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_34_03",D2);

D2 = new Dictionary<object, object>();
// No length limit or wrapping is applied in this class; the only break inside this long text is
// the explicit "\n".
D2.Add("content","听我说，伙计！现在不是交易，是互相帮助，你知道泰伦帝国……\n最近我们附近全是这帮狗杂种的空港，如果你们肯帮忙，给他们一点教训，那么我自然乐意和你分享：地球、UED舰队的信息。");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_44_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","怎么？你想和我交易？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_44_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","哈哈，看来我们真的沦为中间人了，联邦覆灭，没有人再承认我们的身份！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// fuben_40_02 is the only early block of group 40; 06, 05, 04, 03 and 01 appear near the end of
// the constructor.
D1.Add("fuben_40_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们从后方进入战场吧！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_07_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","伙计，瞧那是谁！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 30 is written as 01 and 02 here, with 03 much later.
D1.Add("fuben_30_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","萨米尔·杜兰！竟然是他！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_30_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","从敌人后方攻击，会比正面攻击损失小！");
D2.Add("position",1);
D2.Add("who","下士");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// fuben_07_01 is added after fuben_07_02, with group 30 blocks in between.
D1.Add("fuben_07_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看来是很公平的交易！让我们做先遣军？帮你扫除障碍，如果我们失败，还能少个对手！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_44_06 sits between group 07 and group 54 blocks.
D1.Add("fuben_44_06",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","怎么，你对我攻击艾尔行星有意见？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 54 is written as 02, 01, 03, each in a different part of the file.
D1.Add("fuben_54_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你们在质疑我的存在，质疑我的命令吗？/n一群没用的家伙！注意纪律！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 14 is written as 04, 02, 03, 01.
D1.Add("fuben_14_04",D2);

D2 = new Dictionary<object, object>();
// position is 0 here. It is set directly in each block and not taken from who.
D2.Add("content","遵命，长官！如果联邦乐意奖赏更多赏金，我们一定将这里炸平！");
D2.Add("position",0);
D2.Add("who","幽灵战机部队");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_14_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","满嘴放屁的家伙，你以为只有空军参加行动吗？");
D2.Add("position",1);
D2.Add("who","坦克部队");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_14_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","摧毁特伦斯行星！这是命令！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_14_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","瞧瞧这帮蠢货！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 16 is written in order: 01 to 04.
D1.Add("fuben_16_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","救命！救命！求求你们救救我们！");
D2.Add("position",0);
// This who value appears once in the file, with position 0 and the "12", 512, 480 icon.
D2.Add("who","被围困的星际海盗");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_16_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","好吧，星际海盗也是人，被虫子咬烂了屁股，也会疼！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_16_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","哈哈！让我们拯救这些可怜的人吧，虽然一会还要给他们带上镣铐！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_16_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","就是他，泄漏联邦秘密的敢死队员！铲除这个祸根！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 27 has a single line, fuben_27_01; an id whose group has one entry is looked up the same
// way as any other.
D1.Add("fuben_27_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","布鲁斯，我发现你真是越来越恶劣。");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_54_01 comes after fuben_54_02 and well before fuben_54_03.
D1.Add("fuben_54_01",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape, so this long text is split inside one entry.
D2.Add("content","无耻的联邦走狗，这就是你们擅长的卑劣手段，绑架、暗杀、挑衅、欺骗！\n我不会屈服的，即便你们要杀了我的儿子！他是勇敢的，至少不会向你们这帮骗子低头！");
D2.Add("position",0);
D2.Add("who","阿克图尔斯·蒙斯克");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 36 is written as 02, 03, 01.
D1.Add("fuben_36_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","所有士兵听令，目标：阿克图尔斯·蒙斯克。锁定目标，直接击毙！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_36_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","阿克图尔斯，你的儿子：瓦里莱安在我们手上，束手就擒吧！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_36_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","或许你是对的！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 58 is written as 04 and 03 here, with 02 and 01 much later, which is reverse order across
// two places.
D1.Add("fuben_58_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看在泽拉图说真话的份上，我觉得我们应该帮他！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_58_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","找到泄密风语者，将他就地正法！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 23 is written in order: 01 to 04.
D1.Add("fuben_23_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我要一炮轰掉他的屁股！");
D2.Add("position",1);
D2.Add("who","坦克部队");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_23_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","在飓风战机机队的眼里，还有谁能跑？");
D2.Add("position",0);
// This who value is paired with "13", 512, 480, which differs from the "13", 442, 511 icon in its
// fourth element as well as its third.
D2.Add("who","飓风战机部队");
//[512,480,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",512,480};
D2.Add("icon",icon);
D1.Add("fuben_23_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","干活儿吧，这次行动，责任重大！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_23_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","UED？这是哪个组织？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_41_01 is added here; fuben_41_02 and fuben_41_03 come much later.
D1.Add("fuben_41_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","地球联合理事会昨天已经向泰伦帝国宣战！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
// Group 46 is written as 01, then 03, then 02, with a group 54 block before 03.
D1.Add("fuben_46_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","不，我只是觉得，你现在这样挺好的。");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_54_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","遵命长官！");
D2.Add("position",1);
D2.Add("who","坦克部队");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_46_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","哈哈！命令部队，准备出发！一起去找泰伦算账！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_46_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","马上就要结束了！保全了人类，又解放了神族！不是吗？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 60 is written as 01, 03, 02 here, with 04 and 05 far below.
D1.Add("fuben_60_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","得了！我们会成功的！虽然眼下看起来有点糟！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_60_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","或许我们会失败？");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_60_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","不必自责，惩罚该惩罚的人，才有机会再见到雷诺！去吧，把反叛军全部绳之以法！");
D2.Add("position",1);
D2.Add("who","戈登少将");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 21 is written as 04, 02, 03, 01.
D1.Add("fuben_21_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这不能怪你，孩子！每个人，都有自己想走和要走的路！");
D2.Add("position",1);
D2.Add("who","戈登少将");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_21_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","可是，因为我的原因，雷诺加入叛军后，整个人都变了，叛军也变了，整个星系都变了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_21_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","没有说服雷诺是我的遗憾！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_21_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","他们想要枪、炮、人，帮他们夺回星球！他们给我们足够的资源！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 53 is written as 03, 02, 01, 04.
D1.Add("fuben_53_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","他们想要什么？");
D2.Add("position",1);
// This who value pairs position 1 with the "13", 512, 480 icon, a combination also used in group
// 52.
D2.Add("who","简");
//[512,480,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",512,480};
D2.Add("icon",icon);
D1.Add("fuben_53_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","艾尔行星来了一帮神族的家伙！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_53_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看来是笔不错的买卖！");
D2.Add("position",1);
D2.Add("who","简");
//[512,480,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",512,480};
D2.Add("icon",icon);
D1.Add("fuben_53_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","老伙计，这下你要被军事法庭定罪了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 15 is written as 01, 03, 02, 04, with fuben_25_03 between 01 and 03.
D1.Add("fuben_15_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","闭嘴，杰森，你这是在公开煽动造反！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_25_03 comes before the rest of group 25: 04 follows shortly, 02 and 01 come later and in
// that order.
D1.Add("fuben_25_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你下不去手！？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_15_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我上法庭又不是第一次！可惜的是这些往日的兄弟！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_15_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","放屁，我是军人！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_15_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","别紧张老伙计！埃德蒙就在下面，干掉他，你就可能晋升将军了！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_25_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","WTF!如果真是敢死队的人，我恐怕也要面临处罚！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// fuben_26_03 is added here; fuben_26_02 and fuben_26_01 appear much later.
D1.Add("fuben_26_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这里我曾经来过，但是，不是眼前这番景象，难道？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 12 is written in order: 01, 02, 03.
D1.Add("fuben_12_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","又一处被感染的殖民地，可恶的虫子！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_12_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","来吧，伙计，烧光他们！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_12_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","带着你的谎言，到地狱忏悔去吧！");
D2.Add("position",0);
D2.Add("who","克哈之子");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_32_03 comes first; fuben_32_02 and fuben_32_01 are added near the end.
D1.Add("fuben_32_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","开战！所有士兵听令，活捉萨米尔·杜兰！记住，是活捉！！！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_30_03 closes group 30, far below fuben_30_01 and fuben_30_02.
D1.Add("fuben_30_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","联邦军队，禁止使用私刑，长官！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
// Group 17 is written as 03, 02, 01 here; fuben_17_04 follows three blocks of other groups later.
D1.Add("fuben_17_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那么我们该对这个叛徒兄弟，使用怎样的刑罚呢？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_17_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","情报显示，这里的指挥官与莎拉·凯丽甘存在秘密联络的迹象！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_17_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","好吧！看在认识你这混蛋很多年的份上！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_44_08 is the highest number in group 44 but is not the last block of that group to be
// added.
D1.Add("fuben_44_08",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","菲尼克斯，被改变成一个傀儡杀手！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_55_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","天呐！这些无耻的异类究竟要干什么！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_55_03",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape inside one entry.
D2.Add("content","对待叛徒，最好的下场就是直接枪毙！\n至于副官你的忠告，谢谢！现在是战场，不必考虑这些！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_17_04 completes group 17.
D1.Add("fuben_17_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","布鲁斯，我听说，你想知道地球以及UED的情报？");
D2.Add("position",1);
D2.Add("who","吉姆·雷诺");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_44_03, the last group 44 block to be added.
D1.Add("fuben_44_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","神族！？他们向来不参与人族内部的纷争，可是这次……");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 38 is written in order: 01 to 05.
D1.Add("fuben_38_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看看再说，也许阿克图尔斯只是假借神族的势力来吓唬我们！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_38_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我看没那么简单！我更相信，联邦上层一定有什么不可告人的秘密！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_38_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你的意思，我们真的被利用了？或者阿克图尔斯手里握有王牌，足矣威胁到联邦高层？");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_38_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","也许，或许只是也许！但我还不能确定！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_38_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","新的敌人？我看不像，不过你放心，有我们战列舰在保护，一切不是问题。");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// fuben_41_02 and fuben_41_03 complete group 41, whose 01 was added far above.
D1.Add("fuben_41_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们试探试探，看看他们的反映。");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_41_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","埃德蒙这样的老家伙都叛变了，那我们还有什么待着的理由！？");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// fuben_25_02; fuben_25_01 follows about eight blocks below.
D1.Add("fuben_25_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","哇哦！遇到虫巢了！");
D2.Add("position",1);
D2.Add("who","士兵");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 02 is written as 01, 03, 02.
D1.Add("fuben_02_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","【喷火兵】的范围伤害，可以将成群的虫子烧成炭灰！");
D2.Add("position",1);
D2.Add("who","士兵");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_02_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","如果我们有【喷火兵】就可以轻易解决掉他们！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_02_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这句话我应该问你！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_58_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","别说风凉话了，我们得加快战斗步伐了，就像当年与虫族大战时！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 48 is written as 02, 01, between two group 58 blocks.
D1.Add("fuben_48_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看吧，泰伦帝国和他的阿克图尔斯，现在都被虫族掌控了，这其中果然是阴谋重重！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_48_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们是该相信泽拉图还是星灵女王？");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// fuben_58_01, the last block of group 58.
D1.Add("fuben_58_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","埃德蒙·杜克将军已经叛变，请指挥官前去平叛！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
// fuben_25_01 is the last group 25 block to be added, though its number is the lowest.
D1.Add("fuben_25_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","泰伦和阿克图尔斯完蛋了！\n虫族与UED正面开战！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 49 is written in order: 01, 02.
D1.Add("fuben_49_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这似乎都在我们的意料当中。");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_49_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","斯杜科夫，这人是谁？不过目前看，是敌人！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 45 is spread out: 01 here, 02 among group 10 blocks, and 03 near the end.
D1.Add("fuben_45_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那是什么？圣堂武士？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 51 is written as 01, 03, 02.
D1.Add("fuben_51_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这绝对不是什么好消息。");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_51_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","是的指挥官！虫族在与UED对抗后，受创隐退星际！但是却发现圣堂武士的踪迹。");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_51_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们从后方攻击，先干掉防空塔，再逐个攻击地堡！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 10 is written as 02, 03, 01, 04, 05, with fuben_45_02 between 03 and 01.
D1.Add("fuben_10_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","没错，这是伤亡最小的方案！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_10_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","根据情报显示，他代表地球联合理事会。");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_45_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","炮群！不过地面火力薄弱！这是虫子的弱点，顾此失彼！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_10_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","除非，我们有战列舰！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_10_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","或者，有雷神！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_10_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你不知道，我最近一直在找这个泄密的风语者么？蠢货！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 24 is written as 04, 01, 03, 02, with fuben_60_04 and fuben_22_01 in between.
D1.Add("fuben_24_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","嗯，我相信你！我们的头儿！");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_60_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","迪伦殖民地坐标信息已经获取完毕，请参照使用。");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_24_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这是联邦的命令，小伙子们！将那些可耻的叛军，全部绳之以法！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 22 has a single line, fuben_22_01.
D1.Add("fuben_22_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","别再给保密局抹黑了，你知道的，这些都是内鬼泄密！");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_24_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","啊哈！~没想到这样秘密的地方，竟然被我们找到了，看来联邦保密局的饭桶们没干什么好事啊！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_24_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这个星系，我很熟悉，上面根本不是什么海盗！他们只有平民！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 31 is written as 03, 02, 01, then 05 and 04, with fuben_47_02 between 01 and 05.
D1.Add("fuben_31_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你怀疑上面？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_31_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我不敢相信这命令是真的！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_31_01",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape inside one entry.
D2.Add("content","看来UED——地球联合理事会不简单啊！\n不过我们依旧不能放弃与泰伦的战斗，顺便可以看清楚UED的真面目。");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_47_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","好吧，或者我们应该对联邦另眼相看了！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_31_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","听着伙计！虽然，我也觉得，这事情有些复杂，但是我们是军人，必须遵守命令！\n虽然我知道，这次也许是错的……");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_31_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","地球？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_43_02 comes before fuben_43_01, with two group 52 blocks between them.
D1.Add("fuben_43_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你了解神族么？布鲁斯。");
D2.Add("position",1);
D2.Add("who","克莱尔");
//[512,480,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",512,480};
D2.Add("icon",icon);
D1.Add("fuben_52_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","曾经见识过他们的力量！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_52_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我们的数据库查找不到任何关于UED的信息，不过情报分享获悉，这只UED武装组织，可能来自地球！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_43_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你惊讶什么，就是敢死队的人！我们正在追查他的下落！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_26_02 sits among group 40 blocks; fuben_26_01 comes a few blocks later.
D1.Add("fuben_26_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","嗯，看来，人类将有一场浩劫！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// The rest of group 40 is written from 06 down to 03 here, with 01 after fuben_26_01.
D1.Add("fuben_40_06",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你是说，神族或者虫族才是最终的赢家？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_40_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那又怎样，最终的结局，不一定会掌握在当权者手中，不是么？");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_40_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","阿克图尔斯和他的泰伦帝国，现在正在集结军队，准备干掉我们，还有雷诺那个混蛋！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_40_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","什么，你查到泄密的风语者了？就在敢死队！！！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_26_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","听说了么？杰森，我们成了宇宙头号公敌！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_40_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","菲尼克斯找上了刀锋女王！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 56 is written in order: 01, 02.
D1.Add("fuben_56_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那我们不能坐以待毙了，干掉他我们才可能活下去！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_56_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这可是您说的！副官，记录下刚才的话语，我们得让将军阁下签署这次行动命令！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 19 is written as 04, 01, 03, 02.
D1.Add("fuben_19_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","布鲁斯，联邦选择放弃玛尔·萨拉行星上的人民！我个人觉得，这是一个愚蠢的决定！");
D2.Add("position",1);
D2.Add("who","戈登少将");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_19_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","只要你肯带领你的人，拯救哪里的人民，一切责任我来承担！");
D2.Add("position",1);
D2.Add("who","戈登少将");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_19_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","将军阁下，我可不想上联邦军事法庭！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_19_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我是说，我们应该有所行动了，阻止阿克图尔斯！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 39 is written as 03, 02, 01, 05, 04.
D1.Add("fuben_39_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","别着急，或许一切都是因为利益，或者见不得人的勾当！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_39_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","狗娘养的，他真的和神族结盟了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_39_01",D2);

D2 = new Dictionary<object, object>();
// The parenthesised passage stays inside the content string like any other text.
D2.Add("content","嗯，我明白！多谢你的建议！（布鲁斯用拳头轻轻的砸向杰森的臂膀，表示肯定）");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_39_05",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape inside one entry.
D2.Add("content","兄弟，我的意思责任，且行且看！一面我们执行联邦的命令，一面我们自己得调查清楚。\n不要到最后沦为中间人，你懂得！");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_39_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","抱歉，小克哈。我们必须服从命令。");
// position is 1 here, although this who value goes with 0 in most other blocks. position is stored
// per entry, so a speaker's side can only be changed block by block.
D2.Add("position",1);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_32_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","废话！如果他返回刀锋女王身边，联邦的军事防御将土崩瓦解，如草芥一般，毫无防御可言！");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// Group 29 is written as 04, 05, 02, 03, 01, with blocks of groups 32 and 28 mixed in.
D1.Add("fuben_29_04",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape inside one entry.
D2.Add("content","你们这帮联邦的刽子手！手无寸铁的平民都要绞杀，毫无人性可言！\n虫子都知道保护弱小，可你们……");
D2.Add("position",0);
D2.Add("who","克哈之子");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_32_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","额！好吧，这次算你赢了！我放弃放长线钓大鱼！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_29_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","阿尔法中队发现联邦泄密变异人的踪迹！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
// Group 28 is written as 01, 02, with fuben_29_02 between them.
D1.Add("fuben_28_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那你还有什么犹豫，击杀他！");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_29_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","全速追击！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_28_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","难道你不懂得放长线钓大鱼？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_29_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看来，有办法了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 35 is written in reverse: 03, 02, 01.
D1.Add("fuben_35_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","长官，我们高空侦查到阿克图尔斯的儿子：瓦里莱安，就在这次行动的星球上！");
D2.Add("position",1);
D2.Add("who","飓风战机部队");
//[512,480,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",512,480};
D2.Add("icon",icon);
D1.Add("fuben_35_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","该死阿克图尔斯，看来我们得想别的办法来制止他与虫族的结合了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_35_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","他已经自甘堕落，成为刀锋女王的爪牙！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_29_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","如果你觉得等离子炮，不会爆烂我们的小菊花，那么我觉得可以试一试！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 11 is written as 04, 01, 03, 02.
D1.Add("fuben_11_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","啊哦！你瞧瞧那是什么？（尼古拉斯指向远方）");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_11_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","听上去不错，我们又可以大干一场了，老伙计！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_11_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","报告长官，叛军掌握了等离子炮的技术，所以你们将面临前所未有的灾难！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_11_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","根据军事情报和实力报告分析，这个UED的人类组织，远比泰伦帝国强大。");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
// Group 42 is written in order: 01, 02.
D1.Add("fuben_42_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","我就知道来者不善！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_42_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","【狙击手】远程打击，可以轻易的摆平它！");
D2.Add("position",1);
D2.Add("who","士兵");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Group 03 is written as 04, 02, 03, 01.
D1.Add("fuben_03_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","是地刺！它会刺穿你的屁股，我们得小心行事！");
D2.Add("position",1);
D2.Add("who","士兵");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_03_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","要么强压上去，要么【请求支援】！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_03_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看！那是什么？");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_03_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","看来我们找到一个幼虫的巢穴！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 01 is written in order: 01, 02, 03.
D1.Add("fuben_01_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","是的。不如趁现在，将他们消灭！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
D1.Add("fuben_01_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","选择你要投放的士兵，再点击地面投放兵种！快！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_01_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","而且还是光明正大的硬仗！虽然，我们兵力不足！");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
// Group 50 is written as 04, then 02, 03, 01 after fuben_60_05.
D1.Add("fuben_50_04",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape inside one entry.
D2.Add("content","很好，我们这次的目标是神族：星灵女王！\n所有舰队，开启跃迁门，标地：星灵母星！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_60_05, the last group 60 block to be added.
D1.Add("fuben_60_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你是在自嘲，我们也同样占有平民的鲜血么？");
D2.Add("position",1);
D2.Add("who","威廉");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_50_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","难道不是么？现在是两个同样可耻的屠夫面对面了！我觉得，有一场硬仗要打！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_50_03",D2);

D2 = new Dictionary<object, object>();
// Holds a "\n" escape inside one entry.
D2.Add("content","杰拉德·杜格尔是UED的指挥官！他亲手结束了泰伦最后的火苗！\n看来也是一个屠夫！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_50_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","泰伦帝国和虫族结盟！");
D2.Add("position",1);
D2.Add("who","副官");
//[442,511,NonResourcesContaioner,13]
icon = new object[]{"NonResourcesContaioner","13",442,511};
D2.Add("icon",icon);
// fuben_47_01 is added well after fuben_47_02.
D1.Add("fuben_47_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","希望它们不要怨恨我们！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 13 is written in reverse: 03, 02, 01.
D1.Add("fuben_13_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","你想多了！他们只是可怜的家伙，被感染了！已经不是人类！");
D2.Add("position",1);
D2.Add("who","尼古拉斯");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_13_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","社会地位并不代表荣誉……我知道这些联邦的民兵，他们象最崇高的联邦首脑们那样可敬！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_13_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","既然要和我们对着干，那么就让他吃点苦头！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// fuben_45_03 completes group 45.
D1.Add("fuben_45_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这该死的桥段，实在太狗血了！两个女人主宰了星系的一切。");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 57 is written as 02, 01.
D1.Add("fuben_57_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","泽拉图突然向宇宙宣告，星灵女王被刀锋那婊子控制了！");
D2.Add("position",1);
D2.Add("who","亨利");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_57_01",D2);

D2 = new Dictionary<object, object>();
// The "\n" escape falls inside a word, so the break appears exactly there in the stored text; no
// wrapping logic in this class moves it.
D2.Add("content","我想~如果有【防空机器人】做对空支援，再加上坦\n克地面攻击推进，即便再多飞龙也没有问题！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 06 is written as 04, 01, 03, 02.
D1.Add("fuben_06_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这回我们找到飞龙的老巢了！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_06_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","但是地面部队推进，也难免不被飞龙压制！");
D2.Add("position",1);
D2.Add("who","秃鹰战车部队");
//[512,480,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,480};
D2.Add("icon",icon);
D1.Add("fuben_06_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","这么多飞龙，再加上防空塔，空中单位攻击，一定损失惨重！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_06_02",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","那我们就抓紧行动吧！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
// Group 37, the last one in the constructor, is written as 05, 04, 01, 03, 02.
D1.Add("fuben_37_05",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","对于这种贪婪的人！最好的后果，就是……咔（杰森用手在脖子上比划出一个砍头的姿势）");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
D1.Add("fuben_37_04",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","该死的阿克图尔斯，现在开始接触神族了！不知道他究竟要做些什么！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_37_01",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","老伙计，你说的这些，地球人都知道！我是怕……他要的更多！");
D2.Add("position",0);
D2.Add("who","布鲁斯");
//[512,519,NonResourcesContaioner,10]
icon = new object[]{"NonResourcesContaioner","10",512,519};
D2.Add("icon",icon);
D1.Add("fuben_37_03",D2);

D2 = new Dictionary<object, object>();
D2.Add("content","依我多年的经验判断，他这是要造反！并且推翻联邦的节奏~");
D2.Add("position",1);
D2.Add("who","杰森");
//[512,480,NonResourcesContaioner,12]
icon = new object[]{"NonResourcesContaioner","12",512,480};
D2.Add("icon",icon);
// Last Add. Any Add above that throws stops the constructor before the field assignment below.
D1.Add("fuben_37_02",D2);
// Publishes the finished table. The field is null before this line and holds this same dictionary
// object from then on.
data = D1;
	}

    /// <summary>
    /// Returns the live outer table, not a copy. An entry added, removed or changed through the
    /// result is seen by later GetValueByKey calls. Enumeration order is unspecified, so a caller
    /// that needs a sequence must sort the ids itself.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Two-step lookup: id selects the inner dictionary from data, then key selects a field in it.
    /// For example, ("fuben_33_01", "position") returns a boxed 0, ("fuben_33_01", "icon") returns
    /// the four-element array, and ("fuben_99_01", "who") returns null because no id uses group 99.
    /// Keys typed as object still match strings by value, because string overrides Equals and
    /// GetHashCode.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        // Any failure ends in the catch. A missing id or key throws KeyNotFoundException, a null
        // id or key throws ArgumentNullException, and an outer value that is not a
        // Dictionary<object, object> throws InvalidCastException.
        try
        {
            // Explicit cast of the outer value. For the data built here it always succeeds,
            // because D1 only receives inner dictionaries; a value of another type put in through
            // GetData() would make it throw.
            Dictionary<object, object> dict = (Dictionary<object, object>)data[id];
            // Uses the indexer rather than TryGetValue, so an unknown field name, including a
            // different letter case such as "Who", goes through the exception path.
            return dict[key];
        }
        catch (Exception)
        {
            // null stands for every failure, so a caller cannot tell a missing id from a missing
            // key. None of the values built here is null, so for this data a null result means the
            // lookup failed.
            return null;
        }
    }
}
