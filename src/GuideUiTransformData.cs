/*
 * Builds a static table once per process and exposes it through two static readers. The table maps
 * path-like strings to small inner dictionaries, and each inner dictionary holds three 3-element
 * arrays named "scale", "rot" and "pos". The static constructor fills a local dictionary entry by
 * entry and assigns it to the static field only at the end, so the readers never see a half-built
 * table. GetData hands out the live dictionary itself. GetValueByKey does a two-level lookup,
 * first by path and then by field name, and turns any failure into null. Array elements are boxed
 * int or boxed float depending on how each literal is written, so readers must convert values
 * rather than unbox them to one fixed type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from ScriptableObject but declares no instance members. All of its state is static, so
/// Unity serializes nothing from it into asset instances, and every instance, as well as code that
/// never creates one, sees the same shared table.
/// </summary>
public class GuideUiTransformData : ScriptableObject {

	/// <summary>
	/// Both key and value are typed as object, so the compiler checks neither side. The outer keys
	/// are boxed strings and the values are inner Dictionary&lt;object, object&gt; instances, which
	/// is why GetValueByKey needs a runtime cast. The field stays null until the last statement of
	/// the static constructor assigns it.
	/// </summary>
	private static Dictionary<object, object> data;
	/// <summary>
	/// Runs once, before the first access to any static member of the class. If any Add below
	/// throws, for example on a repeated path, the runtime wraps the exception in
	/// TypeInitializationException. After that the type stays unusable, and every later call to
	/// GetData or GetValueByKey fails with that exception instead of returning data.
	/// </summary>
	static GuideUiTransformData() {
		// The table is built in a local variable and published to the static field only after
		// every Add has succeeded. This keeps the field null, rather than partly filled, if an Add
		// throws partway through.
		Dictionary<object, object> dict = new Dictionary<object, object>();
		// Every entry has the same shape: a path string mapped to a new inner dictionary with the
		// keys "scale", "rot" and "pos", each pointing to a 3-element object array. Dictionary.Add
		// throws ArgumentException on a duplicate key, so re-adding an existing path breaks type
		// initialization rather than overwriting the entry. For this path, GetValueByKey(path,
		// "pos") returns {-163.31f, 0, 0}: element 0 is a boxed Single, and elements 1 and 2 are
		// boxed Int32 values.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2008/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// First of the BuildingMenu/Container/btnNN/Main entries. All of them store rot {0, 0,
		// 180} and pos {0, 170, 0}, and every one of those six numbers is an int literal, so each
		// element is a boxed Int32. A caller that writes (float)arr[1] on the value 170 gets
		// InvalidCastException. Convert.ToSingle(arr[1]) returns 170f instead.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn20/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// First ArmyResearchPanel research-button entry (s019). Every
		// sNNN/ActionButton/ResearchBtn path in this table stores rot {0, 0, 270} and pos
		// {-141.4f, 0, 0}. Only the x component of pos is written as a float literal here, so it
		// unboxes as Single while the two zeros unbox as Int32.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s019/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/FightBtn stores rot {0, 0, 270} and pos {-132, 0, 0}. Unlike the neighbouring
		// -141.4f and -163.31f values, -132 is written without the f suffix, so all three pos
		// elements are boxed Int32. Code that reads x with (float) casts works for -141.4f but
		// throws on -132, so reading with Convert avoids depending on how each literal was typed.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/FightBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -132,
                            0,
                            0
                        }
                    }                 }
                             );
		// Shares its rot and pos values with the other ScrollParent/sNNNN/GetBtn entries: rot z =
		// 270 and pos x = -163.31f. Each entry still builds its own arrays through separate new
		// object[] expressions. Writing into this entry's array through GetValueByKey changes only
		// this path and leaves s2008 and the others untouched.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1005/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// BuildingMenu btn15 repeats the btnNN/Main layout: rot z = 180 and pos y = 170. Outer
		// keys are matched by string.Equals, which is ordinal and case-sensitive, so
		// ".../btn15/main" or a path with a trailing slash does not find this entry, and
		// GetValueByKey returns null for it.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn15/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// FightCommonUI/autoai stores rot z = 180 like the BuildingMenu entries, but its pos y is
		// 100 rather than 170. The values are all int literals, so GetValueByKey(path, "pos")
		// yields three boxed Int32 values {0, 100, 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightCommonUI/autoai", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            100,
                            0
                        }
                    }                 }
                             );
		// btn18 carries the same rot {0, 0, 180} and pos {0, 170, 0} as the other Container
		// buttons. Enumerating GetData() does not promise to return entries in the order the Add
		// calls appear, so code that walks the table must not depend on btn18 following autoai.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn18/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// GetBtn under s2002 uses the shared shop values. Here rot is {0, 0, 270}; 270 is an int
		// literal, so Convert.ToSingle(rot[2]) gives 270f, while a direct (float) unbox throws.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2002/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// s2005/GetBtn stores the same pos {-163.31f, 0, 0} as the other shop entries. Reading x
		// with (float)pos[0] succeeds here because -163.31f is boxed as Single, but the same cast
		// on pos[1] fails because 0 is boxed as Int32.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2005/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// FightChoosePanel startBtn has rot z = 90 and a pos whose first two components are
		// non-zero floats: {190.28f, -49.9f, 0}. Elements 0 and 1 are boxed Single and element 2
		// is a boxed Int32.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/right/startBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            190.28f,
                            -49.9f,
                            0
                        }
                    }                 }
                             );
		// ArmyResearchPanel s011 follows the s019 pattern: rot {0, 0, 270} and pos {-141.4f, 0,
		// 0}. GetValueByKey(path, "scale") returns the array {1, 1, 1} of three boxed Int32
		// values, the same scale that appears in every entry of this table.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s011/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// TrainPanel/CloseBtn uses rot z = 270 and pos {-127.57f, 0.16f, 0}. Elements 0 and 1 are
		// floats and element 2 is an int. The pos y of 0.16f is small but non-zero, so comparisons
		// against 0 must use the converted number, not reference equality of boxes.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/CloseBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -127.57f,
                            0.16f,
                            0
                        }
                    }                 }
                             );
		// First path under the /NoticeUIRoot prefix. Lookups do no prefix handling, so the whole
		// string, including the leading "/NoticeUIRoot", must match exactly. This entry stores rot
		// z = 90 and pos {120, 0, 0}, all three of which are boxed Int32 values.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/VanguardPanel/SubPages/SubPage2/BtnToday", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            120,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn04 in the BuildingMenu Container: rot {0, 0, 180}, pos {0, 170, 0}. Because GetData
		// returns the live table, a caller who removes or replaces this key through that reference
		// changes what every later GetValueByKey call sees for btn04.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn04/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn08 keeps the Container layout. The inner dictionary is also typed Dictionary<object,
		// object>, so its field names are boxed strings, and GetValueByKey(path, "rot") matches
		// "rot" by value, not by reference.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn08/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn12 stores the same numbers as the other btnNN/Main entries. Each of its three arrays
		// has exactly three elements, so indices 0 to 2 are valid; index 3 throws
		// IndexOutOfRangeException in the caller, outside GetValueByKey's try block.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn12/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// ArmyResearchPanel s001 uses the research-button values rot z = 270 and pos x = -141.4f.
		// Together with s002 through s019 it forms a family whose only differing part is the sNNN
		// segment of the key; the stored numbers match across them.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s001/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Shop s3004/GetBtn: rot z = 270 and pos {-163.31f, 0, 0}. Keys in the s3xxx range sit in
		// the same ScrollParent as s1xxx and s2xxx and store identical transforms.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3004/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// FightChoosePanel right/FBBtn3 stores rot {0, 0, 0}, so all three rotation components are
		// boxed Int32 zeros. Its pos {0, -110, 0} places the only non-zero value on y, and that
		// value is negative.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/right/FBBtn3", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            0
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            -110,
                            0
                        }
                    }                 }
                             );
		// FBBtn2 repeats FBBtn3's data exactly: rot all zeros and pos {0, -110, 0}. A boxed int 0
		// is not Equals to a boxed 0f, so checking rot[2].Equals(0f) returns false for this entry
		// even though the number is zero.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/right/FBBtn2", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            0
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            -110,
                            0
                        }
                    }                 }
                             );
		// FightChoose/main/randomsearch/RandomSearchBtn is the only entry whose pos has a non-zero
		// third component: {-70, 67.2f, 53.06f}. Element 0 is a boxed Int32 and elements 1 and 2
		// are boxed Singles. Its rot z is 224.87f, a float, while rot x and y are int zeros.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoose/main/randomsearch/RandomSearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            224.87f
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -70,
                            67.2f,
                            53.06f
                        }
                    }                 }
                             );
		// InfoPanel/ShopBtn uses rot z = 90 and pos {116, 6, 0}. All of these are int literals, so
		// every element of both arrays unboxes as Int32 and none of them as Single.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ShopBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            116,
                            6,
                            0
                        }
                    }                 }
                             );
		// Shop s1004/GetBtn stores rot {0, 0, 270} and pos {-163.31f, 0, 0}. GetValueByKey(path,
		// "Pos") returns null because the inner field names are matched case-sensitively and only
		// "pos" is stored.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1004/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// s3003/GetBtn repeats the shop transform. If the path exists but a field name such as
		// "size" does not, the inner lookup throws KeyNotFoundException, which GetValueByKey turns
		// into null, the same result as an unknown path.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3003/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s004 uses the shared values rot z = 270 and pos x = -141.4f. Passing this path
		// with a null field name makes the inner indexer throw ArgumentNullException;
		// GetValueByKey catches it and returns null as well.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s004/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// LoginActivityPanel/WonderfulSkill/EvpBtn stores rot z = 270, like the research buttons,
		// but its own pos {-114.4f, -11.06f, 0} has two float components and an int zero.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/WonderfulSkill/EvpBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -114.4f,
                            -11.06f,
                            0
                        }
                    }                 }
                             );
		// btn14/Main stores rot {0, 0, 180} and pos {0, 170, 0}. Since nothing in this class reads
		// the values back, the meaning of 180 and 170 comes entirely from the code that calls
		// GetValueByKey or GetData.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn14/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// s2007/GetBtn holds the shop values. A caller needing a numeric vector can build it as
		// Convert.ToSingle(pos[0]), Convert.ToSingle(pos[1]), Convert.ToSingle(pos[2]), which
		// gives -163.31f, 0f and 0f here regardless of the boxed types.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2007/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn28 uses the Container values rot z = 180 and pos y = 170. Container paths appear in
		// this table for btn01 through btn28; a key for any other btnNN is absent, and a lookup
		// for it returns null.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn28/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// FightChoosePanel/main/left/FBBtn4 sits under "left" rather than "right" but stores the
		// same all-zero rot and pos {0, -110, 0} as FBBtn2 and FBBtn3. The left and right segments
		// make the keys distinct, so all of them can coexist without a duplicate-key exception.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/left/FBBtn4", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            0
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            -110,
                            0
                        }
                    }                 }
                             );
		// ArmyResearchPanel/CurResearchItem/ActionButton/FinishBtn uses rot z = 270 with pos x =
		// -153.24f. This differs from the -141.4f used by the list ResearchBtn entries under the
		// same panel.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CurResearchItem/ActionButton/FinishBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -153.24f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s018 repeats the list-button values. GetValueByKey returns the stored array
		// object itself, not a copy, so setting arr[0] = -150f on the result makes later reads of
		// this path return -150f.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s018/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Shop s2001/GetBtn: rot {0, 0, 270} and pos {-163.31f, 0, 0}. The float -163.31f is
		// stored as the nearest Single, so comparing it with a double -163.31 after widening does
		// not give exact equality.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2001/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// BuildingShopPanel/LeftPart/DefendBtn stores rot z = 180 and pos y = 91. ArmyBtn and
		// ResBtn in the same LeftPart store the same 180 and 91 values.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/LeftPart/DefendBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            91,
                            0
                        }
                    }                 }
                             );
		// /NoticeUIRoot AllianceVanguard TestPanel/Test3/Btn stores rot z = 180 and pos {0, 90,
		// 0}, matching Test1 and Test2 further down. All six of its rot and pos numbers are int
		// literals.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/TestPanel/Test3/Btn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            90,
                            0
                        }
                    }                 }
                             );
		// btn17 follows the Container pattern. A null outer id makes the outer indexer throw
		// ArgumentNullException, which GetValueByKey catches, so asking for a null path also
		// yields null rather than an exception.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn17/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn03/Main: rot {0, 0, 180} and pos {0, 170, 0}. The third component of both arrays is 0
		// here, as it is in every entry's rot x and y and in every pos except RandomSearchBtn's.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn03/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Research s016 stores rot z = 270 and pos x = -141.4f. Its key differs from s019's only
		// in the digits, so a typo in those digits falls through to the null result, not to a
		// neighbouring entry.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s016/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/Vertical/RankBtn uses rot z = 270 and pos {-122, 6, 0}. All three pos values
		// are ints. FightSquareBtn in the same Vertical group stores the identical numbers.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/RankBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -122,
                            6,
                            0
                        }
                    }                 }
                             );
		// btn24/Main holds rot {0, 0, 180} and pos {0, 170, 0}. The inner dictionary is created
		// with a collection initializer, which calls Add for "scale", "rot" and "pos" in turn, so
		// a repeated field name inside one entry also throws during type initialization.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn24/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// BuildingInfoPanel/UpgradeBtn stores rot z = 90 and pos {165, 3, 0}. All of these are
		// ints, so Convert.ToSingle gives 165f and 3f for x and y.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingInfoPanel/UpgradeBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            165,
                            3,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/ChatBtn pairs rot z = 90 with a pos that has a negative x and a positive y:
		// {-50, 110, 0}. Every element of both arrays is a boxed Int32.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/ChatBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -50,
                            110,
                            0
                        }
                    }                 }
                             );
		// Shop s2003/GetBtn stores the shared rot z = 270 and pos x = -163.31f. Reading pos
		// through GetValueByKey costs two hash lookups, one on the long path string and one on
		// "pos", and no allocation, because the stored array is returned directly.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2003/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s013: rot {0, 0, 270} and pos {-141.4f, 0, 0}. If a caller replaces the "pos"
		// entry in this inner dictionary through GetData, GetValueByKey returns the replacement
		// from then on, because both read the same dictionary.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s013/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// AllianceVanguard VanguardPanel Tabs/Tab3 stores rot z = 138 and pos {95, 80, 0}. These
		// numbers are shared only with Tab1 and Tab2, and all of them are int literals.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/VanguardPanel/Tabs/Tab3", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            138
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            95,
                            80,
                            0
                        }
                    }                 }
                             );
		// Tab2 repeats Tab3's rot {0, 0, 138} and pos {95, 80, 0}. The keys differ only in the
		// final digit, which is enough for the dictionary to treat them as separate entries.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/VanguardPanel/Tabs/Tab2", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            138
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            95,
                            80,
                            0
                        }
                    }                 }
                             );
		// Tab1 completes the Tabs group with the same 138 rotation and {95, 80, 0} position. Since
		// Tab1 is added after Tab3 and Tab2, the insertion order here is not numeric order, and
		// nothing in this class depends on it.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/VanguardPanel/Tabs/Tab1", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            138
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            95,
                            80,
                            0
                        }
                    }                 }
                             );
		// FightChoosePanel left/FBBtn5 stores the all-zero rot and pos {0, -110, 0}, like FBBtn2,
		// FBBtn3 and FBBtn4. FBBtn6, added below, breaks the pattern.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/left/FBBtn5", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            0
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            -110,
                            0
                        }
                    }                 }
                             );
		// Research s002 uses the list-button transform: rot z = 270 and pos x = -141.4f. Elements
		// 1 and 2 of pos are int zeros, so pattern matching such as pos[1] is float f fails for
		// them.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s002/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// FBBtn6, unlike FBBtn2 to FBBtn5, stores rot z = 90 and pos {100.5f, -17.22f, 0}. Element
		// 0 and element 1 are floats and element 2 is an int.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightChoosePanel/main/left/FBBtn6", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            100.5f,
                            -17.22f,
                            0
                        }
                    }                 }
                             );
		// btn11 stores the Container values rot {0, 0, 180} and pos {0, 170, 0}.
		// GetValueByKey(path, "rot") then returns an array whose rot[2] converts to 180f.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn11/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Shop s1001/GetBtn, lowest of the s1xxx ids here, stores the same rot z = 270 and pos x =
		// -163.31f as s1002 through s1005.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1001/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s006 stores rot {0, 0, 270} and pos {-141.4f, 0, 0}. The id argument of
		// GetValueByKey is typed object, so passing a non-string value never matches any of these
		// string keys and returns null.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s006/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// BuildingHud/Create stores rot z = 180 and pos {0, 90, 0}. The numbers match the
		// TestPanel Btn entries and yuanbingbutton, but the path sits under /UIRoot.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingHud/Create", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            90,
                            0
                        }
                    }                 }
                             );
		// Shop s3002/GetBtn: rot {0, 0, 270} and pos {-163.31f, 0, 0}. Both arrays mix types: in
		// rot all three are ints, and in pos only the first is a float.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3002/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// s1002/GetBtn carries the shop transform. The -163.31f literal is repeated here rather
		// than shared, so changing the shop offset means editing every sNNNN/GetBtn entry
		// individually.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1002/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s007 stores rot z = 270 and pos x = -141.4f. As with the shop entries, this
		// value is written out separately in each research entry, so a change must be made to all
		// of them.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s007/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/MainCtrlBtn uses rot z = 270 and pos {-123.2f, 6, 0}. This is close to
		// RankBtn's {-122, 6, 0} but with a float x, so the two entries box their x values as
		// different types.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainCtrlBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -123.2f,
                            6,
                            0
                        }
                    }                 }
                             );
		// btn06/Main holds rot {0, 0, 180} and pos {0, 170, 0}. Every Container entry sets scale
		// {1, 1, 1}, so Convert.ToSingle on any scale element gives 1f.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn06/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Research s015 stores rot {0, 0, 270} and pos {-141.4f, 0, 0}. A lookup for this path and
		// "rot" returns the array, and rot[2] boxes 270 as Int32.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s015/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// LeftPart/ArmyBtn matches DefendBtn and ResBtn: rot z = 180 and pos {0, 91, 0}. All three
		// keys differ only in their last segment.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/LeftPart/ArmyBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            91,
                            0
                        }
                    }                 }
                             );
		// LoginActivityPanel/AllianceVanguardBtn stores rot z = 90 and pos {108.2f, -8, 0}.
		// Element 0 is a boxed Single, and elements 1 and 2 are boxed Int32 values, one of them
		// negative.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/AllianceVanguardBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            108.2f,
                            -8,
                            0
                        }
                    }                 }
                             );
		// Research s005 stores the list-button values. GetValueByKey swallows every exception type
		// inside its try, so a bad cast in the caller's later handling of this array is not caught
		// there; only the lookup itself is protected.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s005/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn27/Main: rot {0, 0, 180} and pos {0, 170, 0}. It is one of the entries that repeat
		// identical numbers, so the values alone cannot tell btn27 apart from btn01 to btn26; only
		// the key can.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn27/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// TestPanel/Test1/Btn under /NoticeUIRoot stores rot z = 180 and pos {0, 90, 0}, the same
		// as Test2 and Test3. Its path differs from those only in the Test digit.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/TestPanel/Test1/Btn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            90,
                            0
                        }
                    }                 }
                             );
		// Research s010 stores rot z = 270 and pos x = -141.4f. The number of ResearchBtn entries
		// is fixed at type initialization; an id such as s020 has no entry and resolves to null.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s010/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn01/Main, the lowest Container index, holds rot {0, 0, 180} and pos {0, 170, 0}. The
		// two-digit form btn01 is part of the key, so a lookup with "btn1" does not match.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn01/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn13/Main stores the Container transform. The returned object[] can be passed to code
		// expecting object[], but not to code expecting float[], because it is an array of boxed
		// values.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn13/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Shop s2006/GetBtn holds rot {0, 0, 270} and pos {-163.31f, 0, 0}. The s2xxx entries in
		// this table run from s2001 to s2008 and share these values.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2006/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s017 stores rot {0, 0, 270} and pos {-141.4f, 0, 0}. Like the other sNNN
		// entries, its three arrays are allocated during the static constructor and live for the
		// rest of the process.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s017/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/Vertical/FightSquareBtn duplicates RankBtn's numbers: rot z = 270 and pos
		// {-122, 6, 0}. Both are int-only arrays.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/Vertical/FightSquareBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -122,
                            6,
                            0
                        }
                    }                 }
                             );
		// btn22/Main holds rot {0, 0, 180} and pos {0, 170, 0}. Inner keys are strings, so
		// ContainsKey("pos") on the inner dictionary is true and ContainsKey("position") is false.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn22/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Research s014 stores the shared list-button transform. The table does not validate array
		// lengths; these arrays have three elements only because each literal lists three values.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s014/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// ArmyResearchPanel/CloseBtn uses rot z = 270 and pos {-110.5f, 0, 0}. This is the
		// smallest negative x among the rot-270 entries of that panel, compared with -141.4f for
		// the list buttons and -153.24f for FinishBtn.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/CloseBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -110.5f,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn07/Main stores rot {0, 0, 180} and pos {0, 170, 0}. A caller that casts the result of
		// GetValueByKey to object[] gets the array, and one that casts it to float[] gets
		// InvalidCastException.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn07/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// /NoticeUIRoot MainTaskPanel/TaskItem/GuideBtn stores an all-zero rot and pos {0, -96,
		// 0}. All three pos elements are boxed Int32 values, and y is negative.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/MainTaskPanel/TaskItem/GuideBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            0
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            -96,
                            0
                        }
                    }                 }
                             );
		// Research s012 holds rot z = 270 and pos x = -141.4f. The entry has exactly the three
		// inner fields, so enumerating its inner dictionary yields three key-value pairs.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s012/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// LeftPart/ResBtn stores rot {0, 0, 180} and pos {0, 91, 0}, the same as ArmyBtn and
		// DefendBtn.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/LeftPart/ResBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            91,
                            0
                        }
                    }                 }
                             );
		// Research s009 repeats the list-button values. Because s009 and s019 differ by one
		// character, each must be spelled exactly as stored, or the lookup returns null.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s009/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// LoginActivityPanel/DaliyActivities/LoginSignedBt stores rot z = 225.3f and pos {-57.2f,
		// 55.5f, 0}. This pairs with RandomSearchBtn's 224.87f as the two rot z values between 180
		// and 270. Path segments are used exactly as spelled here.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/LoginActivityPanel/DaliyActivities/LoginSignedBt", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            225.3f
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -57.2f,
                            55.5f,
                            0
                        }
                    }                 }
                             );
		// btn05/Main holds rot {0, 0, 180} and pos {0, 170, 0}. Any change to these literals takes
		// effect only when the type initializes, and the values are never reread.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn05/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn19/Main stores the Container transform. Retrieving "scale" gives {1, 1, 1}, the only
		// scale value used in this table.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn19/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// The only /TopUIRoot path: AlertDialog/Main/Content/BtSure. It stores an all-zero rot and
		// pos {0, -86.02f, 0}, with a float only at index 1.
		dict.Add("/TopUIRoot/Camera/Stretch/StretchPanel/AlertDialog/Main/Content/BtSure", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            0
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            -86.02f,
                            0
                        }
                    }                 }
                             );
		// FightCommonUI/yuanbingbutton uses rot z = 180 and pos {0, 90, 0}. This differs from the
		// pos y of 100 used by autoai and selectall in the same FightCommonUI group.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightCommonUI/yuanbingbutton", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            90,
                            0
                        }
                    }                 }
                             );
		// btn25/Main holds rot {0, 0, 180} and pos {0, 170, 0}. It is added between unrelated
		// entries; Dictionary lookups by key do not depend on where an Add appears.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn25/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/HuodongBtn uses rot z = 270 and pos {-118, 4, 0}. All the numbers are ints, so
		// Convert.ToSingle turns pos into -118f, 4f and 0f.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -118,
                            4,
                            0
                        }
                    }                 }
                             );
		// btn02/Main stores the Container values rot z = 180 and pos y = 170. All six numbers are
		// int literals.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn02/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// FightCommonUI/selectall matches autoai exactly: rot {0, 0, 180} and pos {0, 100, 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/FightCommonUI/selectall", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            100,
                            0
                        }
                    }                 }
                             );
		// JuQingFuBenChoosePanel2/main/attach stores rot z = 110.37f and pos {139.8f, 26.92f, 0}.
		// Its rot z is the only value between 90 and 138 in this table.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/JuQingFuBenChoosePanel2/main/attach", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            110.37f
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            139.8f,
                            26.92f,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/CreateBtn stores rot z = 90 and pos {120.82f, 4.88f, 0}. Two float components
		// are followed by an int zero.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/CreateBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            120.82f,
                            4.88f,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/MainSceneAccesories/Mission stores rot z = 90 and pos {338.13f, 0.55f, 0}. At
		// 338.13f, its pos x is the largest pos x stored in the table. The path segment is matched
		// with its spelling as written.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/MainSceneAccesories/Mission", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            338.13f,
                            0.55f,
                            0
                        }
                    }                 }
                             );
		// btn09/Main holds rot {0, 0, 180} and pos {0, 170, 0}. GetValueByKey resolves it with the
		// same two steps as any other entry: the path first, then the field name.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn09/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn23/Main stores the Container transform. The entry's inner dictionary is distinct from
		// btn22's and btn24's, even though their contents are equal.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn23/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Shop s3001/GetBtn stores rot {0, 0, 270} and pos {-163.31f, 0, 0}. Entries from s3001 to
		// s3006 are present in this table.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3001/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s008/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn16/Main stores rot {0, 0, 180} and pos {0, 170, 0}. All three arrays of the entry
		// hold int literals only.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn16/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// Shop s1003/GetBtn uses the shop transform. Its key shares the long ScrollParent prefix
		// with every sNNNN entry, so only the final id segment distinguishes them.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s1003/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// InfoPanel/RenwuBtn stores rot z = 90 and pos {108, 24, 0}. All of these are int
		// literals.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/RenwuBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            108,
                            24,
                            0
                        }
                    }                 }
                             );
		// Shop s2004/GetBtn holds rot {0, 0, 270} and pos {-163.31f, 0, 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s2004/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Shop s3006/GetBtn, the highest s3xxx id here, stores the same shop transform.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3006/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// TestPanel/Test2/Btn stores rot z = 180 and pos {0, 90, 0}, matching Test1 and Test3.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/TestPanel/Test2/Btn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            90,
                            0
                        }
                    }                 }
                             );
		// btn10/Main holds rot {0, 0, 180} and pos {0, 170, 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn10/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// btn26/Main stores the Container transform with int-only arrays.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn26/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// First of the TrainPanel/SoldierList/AddSoldierItemN entries, here N = 4. All eight of
		// them, AddSoldierItem0 to AddSoldierItem7, store rot z = 270 and pos {-106.84f, -5.11f,
		// 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem4", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem5 repeats the SoldierList transform. Its pos mixes two boxed Singles at
		// indices 0 and 1 with a boxed Int32 at index 2.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem5", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem6 stores rot {0, 0, 270} and pos {-106.84f, -5.11f, 0}. The SoldierList
		// entries are added in the order 4, 5, 6, 7, 0, 1, 2, 3, which has no effect on lookups.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem6", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem7, the highest index stored, holds the SoldierList values. An
		// AddSoldierItem8 path is absent and resolves to null.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem7", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem0 stores rot z = 270 and pos x = -106.84f. The index in the key is a
		// single digit with no padding, unlike the btnNN and sNNN ids.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem0", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem1 holds the same rot and pos as its siblings, in arrays of its own.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem1", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem2 stores rot {0, 0, 270} and pos {-106.84f, -5.11f, 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem2", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// AddSoldierItem3 completes the SoldierList group with the shared transform.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/SoldierList/AddSoldierItem3", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -106.84f,
                            -5.11f,
                            0
                        }
                    }                 }
                             );
		// Shop s3005/GetBtn stores rot {0, 0, 270} and pos {-163.31f, 0, 0}.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingShopPanel/MidPart/ContentLists/ScrollParent/s3005/GetBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -163.31f,
                            0,
                            0
                        }
                    }                 }
                             );
		// btn21/Main holds the Container values rot z = 180 and pos y = 170.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn21/Main", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            0,
                            170,
                            0
                        }
                    }                 }
                             );
		// TrainPanel/FinishBtn stores rot z = 180 and pos {12.68f, 99.64f, 0}. This differs from
		// TrainPanel/CloseBtn, which uses rot z = 270 and a negative x.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/TrainPanel/FinishBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            180
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            12.68f,
                            99.64f,
                            0
                        }
                    }                 }
                             );
		// VanguardPanel/SubPages/SubPage2/BtnFirstReach matches BtnToday: rot z = 90 and pos {120,
		// 0, 0}, all ints.
		dict.Add("/NoticeUIRoot/Camera/Stretch/StretchPanel/AllianceVanguard/VanguardPanel/SubPages/SubPage2/BtnFirstReach", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            90
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            120,
                            0,
                            0
                        }
                    }                 }
                             );
		// Research s003 stores rot {0, 0, 270} and pos {-141.4f, 0, 0}. It is the last entry added
		// before the table is published.
		dict.Add("/UIRoot/Camera/Stretch/StretchPanel/ArmyResearchPanel/LeftContent/Content/Lists/s003/ActionButton/ResearchBtn", new Dictionary<object, object>() {
                    {
                         "scale",
                         new object[] {
                            1,
                            1,
                            1
                        }
                    }, 
                    {
                         "rot",
                         new object[] {
                            0,
                            0,
                            270
                        }
                    }, 
                    {
                         "pos",
                         new object[] {
                            -141.4f,
                            0,
                            0
                        }
                    }                 }
                             );
		// Publishing happens only after every Add has succeeded. From this point on, data refers
		// to the same dictionary object that both readers use.
		data = dict;

	}


        /// <summary>
        /// Returns the live table, not a copy. Adds, removals or edits made through this reference
        /// are visible to every later GetData and GetValueByKey call in the process. No lock guards
        /// the table, so concurrent writers would need their own synchronization.
        /// </summary>
        public static Dictionary<object, object> GetData() {
                // Never null once the type has initialized, because the static constructor assigns
                // data before either reader can run.
                return data;
        }



        /// <summary>
        /// Two-level lookup: id selects an entry, and key selects "scale", "rot" or "pos" inside
        /// it. The result is the stored object[] itself. Every failure along the way gives null, so
        /// a null result does not tell an unknown path from an unknown field. Example: the path
        /// ending in InfoPanel/FightBtn with "pos" returns {-132, 0, 0}.
        /// </summary>
        public static object GetValueByKey(object id, object key) {
                // The try covers the indexer calls and the cast. KeyNotFoundException,
                // ArgumentNullException and InvalidCastException all land in the same catch.
                try {
                    // The indexer throws KeyNotFoundException for an unknown path. The cast throws
                    // InvalidCastException if a caller has stored a non-dictionary value under
                    // this id through GetData.
                    Dictionary<object, object> value = (Dictionary<object, object>)data[id];
                    // The second lookup uses the inner dictionary's own keys. Only the exact
                    // strings "scale", "rot" and "pos" match entries created by the static
                    // constructor.
                    return value[key];
                } catch (Exception) {
                        // Any exception inside the try ends here, so callers must null-check the
                        // result before casting it to object[].
                        return null;
                }
        }

}
