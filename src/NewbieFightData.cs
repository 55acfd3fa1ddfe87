/*
 * Builds a static lookup table once, describing 38 placed scene objects, and exposes it through
 * two static readers. The static constructor fills one dictionary per object with the same seven
 * keys. It collects them in a single array under the key "newbie_fight" and stores the result in
 * the shared data field before any member of the class can be used. GetData hands out that shared
 * table itself, while GetValueByKey looks one level into it by id and key and turns any failure
 * into null. Nothing shown here changes the table after construction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using Object = System.Object;

/// <summary>
/// Derives from ScriptableObject but keeps all of its state and behaviour static, so callers reach
/// the data through the class name and need no asset instance.
/// </summary>
public class NewbieFightData : ScriptableObject {
		/// <summary>
		/// Shared table filled by the static constructor. Its single key "newbie_fight" maps to an
		/// Object[] of per-object dictionaries, not to a dictionary, and both public readers go
		/// through this one reference.
		/// </summary>
		private static Dictionary<Object,Object> data;
		   
		/// <summary>
		/// C# runs this static constructor once, before the first access to GetData or
		/// GetValueByKey, so callers never see data as null. Every Add below throws
		/// ArgumentException on a repeated key. An exception here surfaces as a
		/// TypeInitializationException on every later use of the class, so a duplicate key inside
		/// an entry or in the outer table would make the whole table unreachable.
		/// </summary>
		static NewbieFightData ()
		{
			// Outer table; it is assigned to data only after every entry has been filled and added
			// to it.
			Dictionary<Object,Object> dictionary = new Dictionary<Object,Object> ();
						// One dictionary per placed object. The numeric suffix matches the entry's
						// place in the final array, so dicNewbieFight00001 ends up at index 0 and
						// dicNewbieFight00038 at index 37.
						Dictionary<Object,Object> dicNewbieFight00001 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00002 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00003 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00004 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00005 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00006 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00007 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00008 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00009 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00010 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00011 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00012 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00013 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00014 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00015 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00016 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00017 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00018 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00019 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00020 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00021 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00022 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00023 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00024 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00025 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00026 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00027 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00028 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00029 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00030 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00031 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00032 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00033 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00034 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00035 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00036 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00037 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicNewbieFight00038 = new Dictionary<Object,Object> ();
	
			// Every entry carries the same seven string keys: idOrPath, animation, position,
			// coordinate, rotation, scale and objType. The array-valued ones hold three numbers,
			// except coordinate, which holds two. Code that indexes these keys gets a
			// KeyNotFoundException from an entry that omits one, so a new entry needs the full
			// set.
			dicNewbieFight00001.Add("idOrPath","b1001_01");
			dicNewbieFight00001.Add("animation","");
			// The array mixes boxed int and float values, here int 7, float 0.2 and int 40,
			// because numeric literals keep their own type when boxed into Object. A reader must
			// convert each element, for example with Convert.ToSingle, since unboxing a boxed int
			// straight to float throws InvalidCastException.
			dicNewbieFight00001.Add("position",new Object[]{7,0.2f,40});
			// Coordinate is stored separately from position, not derived from it. This entry has
			// position x 7, z 40 but coordinate {4,45}, while entry 9 has position 27.5, 29.5 and
			// coordinate {27,29}, so moving an object means editing both arrays.
			dicNewbieFight00001.Add("coordinate",new Object[]{4,45});
			dicNewbieFight00001.Add("rotation",new Object[]{0,0,0});
			// Scale is {1,1,1} as boxed ints in every entry, and rotation often is {0,0,0}, so the
			// same convert-rather-than-unbox rule applies to these arrays.
			dicNewbieFight00001.Add("scale",new Object[]{1,1,1});
			// In the shown data, objType 1 goes with ids of the form b…_01, an empty animation,
			// zero rotation and a position height of 0.2. objType 2 goes with s101_01 or s102_01
			// and an empty animation. objType 3 goes with a Role/….prefab path and a die1 or die2
			// animation.
			dicNewbieFight00001.Add("objType",1);
			dicNewbieFight00002.Add("idOrPath","s102_01");
			dicNewbieFight00002.Add("animation","");
			dicNewbieFight00002.Add("position",new Object[]{30.37f,0.13f,36.26f});
			dicNewbieFight00002.Add("coordinate",new Object[]{27,36});
			// Unlike the objType 1 entries, objType 2 entries carry a nonzero second rotation
			// component, 79.58 here, with the other two components left at 0.
			dicNewbieFight00002.Add("rotation",new Object[]{0,79.58f,0});
			dicNewbieFight00002.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00002.Add("objType",2);
			// For objType 3, idOrPath holds a path-like string ending in .prefab instead of a
			// short id, which is why one key serves both forms.
			dicNewbieFight00003.Add("idOrPath","Role/s003.prefab");
			// Only objType 3 entries set a non-empty animation, either die1 or die2. Every other
			// entry stores the empty string rather than omitting the key, so a lookup of
			// "animation" never misses.
			dicNewbieFight00003.Add("animation","die2");
			dicNewbieFight00003.Add("position",new Object[]{9.51f,0.02f,34.25f});
			dicNewbieFight00003.Add("coordinate",new Object[]{12,34});
			dicNewbieFight00003.Add("rotation",new Object[]{0,347.89f,0});
			dicNewbieFight00003.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00003.Add("objType",3);
			dicNewbieFight00004.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00004.Add("animation","die1");
			dicNewbieFight00004.Add("position",new Object[]{47.14f,0.02f,27.1f});
			dicNewbieFight00004.Add("coordinate",new Object[]{39,33});
			dicNewbieFight00004.Add("rotation",new Object[]{0,351.26f,0});
			dicNewbieFight00004.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00004.Add("objType",3);
			dicNewbieFight00005.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00005.Add("animation","die1");
			dicNewbieFight00005.Add("position",new Object[]{17.57f,0.02f,32.06f});
			dicNewbieFight00005.Add("coordinate",new Object[]{16,31});
			dicNewbieFight00005.Add("rotation",new Object[]{0,114.13f,0});
			dicNewbieFight00005.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00005.Add("objType",3);
			dicNewbieFight00006.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00006.Add("animation","die1");
			dicNewbieFight00006.Add("position",new Object[]{45.81f,0.02f,23.7f});
			dicNewbieFight00006.Add("coordinate",new Object[]{38,31});
			dicNewbieFight00006.Add("rotation",new Object[]{0,117.77f,0});
			dicNewbieFight00006.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00006.Add("objType",3);
			dicNewbieFight00007.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00007.Add("animation","die1");
			dicNewbieFight00007.Add("position",new Object[]{49.09f,0.02f,23.7f});
			dicNewbieFight00007.Add("coordinate",new Object[]{42,31});
			dicNewbieFight00007.Add("rotation",new Object[]{0,201.93f,0});
			dicNewbieFight00007.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00007.Add("objType",3);
			dicNewbieFight00008.Add("idOrPath","s101_01");
			dicNewbieFight00008.Add("animation","");
			// The middle position component may be a boxed int 0 while the others are floats, so
			// one array can hold both types even within float-looking data.
			dicNewbieFight00008.Add("position",new Object[]{17.47f,0,29.64f});
			dicNewbieFight00008.Add("coordinate",new Object[]{14,29});
			dicNewbieFight00008.Add("rotation",new Object[]{0,48.89f,0});
			dicNewbieFight00008.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00008.Add("objType",2);
			dicNewbieFight00009.Add("idOrPath","b1004_01");
			dicNewbieFight00009.Add("animation","");
			dicNewbieFight00009.Add("position",new Object[]{27.5f,0.2f,29.5f});
			dicNewbieFight00009.Add("coordinate",new Object[]{27,29});
			dicNewbieFight00009.Add("rotation",new Object[]{0,0,0});
			dicNewbieFight00009.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00009.Add("objType",1);
			dicNewbieFight00010.Add("idOrPath","b1005_01");
			dicNewbieFight00010.Add("animation","");
			dicNewbieFight00010.Add("position",new Object[]{33.5f,0.2f,29.5f});
			dicNewbieFight00010.Add("coordinate",new Object[]{33,29});
			dicNewbieFight00010.Add("rotation",new Object[]{0,0,0});
			dicNewbieFight00010.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00010.Add("objType",1);
			dicNewbieFight00011.Add("idOrPath","Role/s003.prefab");
			dicNewbieFight00011.Add("animation","die2");
			dicNewbieFight00011.Add("position",new Object[]{46.65f,0.05f,20.55f});
			dicNewbieFight00011.Add("coordinate",new Object[]{40,29});
			dicNewbieFight00011.Add("rotation",new Object[]{0,265.24f,0});
			dicNewbieFight00011.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00011.Add("objType",3);
			dicNewbieFight00012.Add("idOrPath","s101_01");
			dicNewbieFight00012.Add("animation","");
			dicNewbieFight00012.Add("position",new Object[]{11.34f,0,25.1f});
			dicNewbieFight00012.Add("coordinate",new Object[]{11,26});
			dicNewbieFight00012.Add("rotation",new Object[]{0,115.4f,0});
			dicNewbieFight00012.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00012.Add("objType",2);
			dicNewbieFight00013.Add("idOrPath","s101_01");
			dicNewbieFight00013.Add("animation","");
			dicNewbieFight00013.Add("position",new Object[]{24.61f,0.27f,27.73f});
			dicNewbieFight00013.Add("coordinate",new Object[]{24,26});
			dicNewbieFight00013.Add("rotation",new Object[]{0,182.12f,0});
			dicNewbieFight00013.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00013.Add("objType",2);
			dicNewbieFight00014.Add("idOrPath","Role/s003.prefab");
			dicNewbieFight00014.Add("animation","die1");
			dicNewbieFight00014.Add("position",new Object[]{39.42f,0.05f,24.23f});
			dicNewbieFight00014.Add("coordinate",new Object[]{36,26});
			dicNewbieFight00014.Add("rotation",new Object[]{0,57.68f,0});
			dicNewbieFight00014.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00014.Add("objType",3);
			dicNewbieFight00015.Add("idOrPath","s101_01");
			dicNewbieFight00015.Add("animation","");
			dicNewbieFight00015.Add("position",new Object[]{14.1f,0,25.1f});
			dicNewbieFight00015.Add("coordinate",new Object[]{13,24});
			dicNewbieFight00015.Add("rotation",new Object[]{0,246f,0});
			dicNewbieFight00015.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00015.Add("objType",2);
			dicNewbieFight00016.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00016.Add("animation","die1");
			dicNewbieFight00016.Add("position",new Object[]{16.41f,0.02f,24.28f});
			dicNewbieFight00016.Add("coordinate",new Object[]{15,23});
			dicNewbieFight00016.Add("rotation",new Object[]{0,180.93f,0});
			dicNewbieFight00016.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00016.Add("objType",3);
			dicNewbieFight00017.Add("idOrPath","b1002_01");
			dicNewbieFight00017.Add("animation","");
			dicNewbieFight00017.Add("position",new Object[]{27.5f,0.2f,23.5f});
			dicNewbieFight00017.Add("coordinate",new Object[]{27,23});
			dicNewbieFight00017.Add("rotation",new Object[]{0,0,0});
			dicNewbieFight00017.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00017.Add("objType",1);
			dicNewbieFight00018.Add("idOrPath","b1003_01");
			dicNewbieFight00018.Add("animation","");
			dicNewbieFight00018.Add("position",new Object[]{33,0.2f,23});
			dicNewbieFight00018.Add("coordinate",new Object[]{32,22});
			dicNewbieFight00018.Add("rotation",new Object[]{0,0,0});
			dicNewbieFight00018.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00018.Add("objType",1);
			dicNewbieFight00019.Add("idOrPath","s101_01");
			dicNewbieFight00019.Add("animation","");
			dicNewbieFight00019.Add("position",new Object[]{36.56f,0,24.14f});
			dicNewbieFight00019.Add("coordinate",new Object[]{37,22});
			dicNewbieFight00019.Add("rotation",new Object[]{0,95.64f,0});
			dicNewbieFight00019.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00019.Add("objType",2);
			dicNewbieFight00020.Add("idOrPath","Role/s003.prefab");
			dicNewbieFight00020.Add("animation","die1");
			dicNewbieFight00020.Add("position",new Object[]{11.81f,0.05f,23.29f});
			dicNewbieFight00020.Add("coordinate",new Object[]{12,21});
			dicNewbieFight00020.Add("rotation",new Object[]{0,49.54f,0});
			dicNewbieFight00020.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00020.Add("objType",3);
			dicNewbieFight00021.Add("idOrPath","s101_01");
			dicNewbieFight00021.Add("animation","");
			dicNewbieFight00021.Add("position",new Object[]{24.61f,0,22.81f});
			dicNewbieFight00021.Add("coordinate",new Object[]{24,21});
			dicNewbieFight00021.Add("rotation",new Object[]{0,246.14f,0});
			dicNewbieFight00021.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00021.Add("objType",2);
			dicNewbieFight00022.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00022.Add("animation","die2");
			dicNewbieFight00022.Add("position",new Object[]{18.77f,0.02f,22.13f});
			dicNewbieFight00022.Add("coordinate",new Object[]{18,20});
			dicNewbieFight00022.Add("rotation",new Object[]{0,180.93f,0});
			dicNewbieFight00022.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00022.Add("objType",3);
			dicNewbieFight00023.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00023.Add("animation","die2");
			dicNewbieFight00023.Add("position",new Object[]{33.44f,0.02f,21.53f});
			dicNewbieFight00023.Add("coordinate",new Object[]{33,20});
			dicNewbieFight00023.Add("rotation",new Object[]{0,161.69f,0});
			dicNewbieFight00023.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00023.Add("objType",3);
			dicNewbieFight00024.Add("idOrPath","s101_01");
			dicNewbieFight00024.Add("animation","");
			dicNewbieFight00024.Add("position",new Object[]{39.17f,0,20.03f});
			dicNewbieFight00024.Add("coordinate",new Object[]{37,20});
			dicNewbieFight00024.Add("rotation",new Object[]{0,143.19f,0});
			dicNewbieFight00024.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00024.Add("objType",2);
			dicNewbieFight00025.Add("idOrPath","s101_01");
			dicNewbieFight00025.Add("animation","");
			dicNewbieFight00025.Add("position",new Object[]{30.34f,0,19.93f});
			dicNewbieFight00025.Add("coordinate",new Object[]{30,19});
			dicNewbieFight00025.Add("rotation",new Object[]{0,68.34f,0});
			dicNewbieFight00025.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00025.Add("objType",2);
			dicNewbieFight00026.Add("idOrPath","s101_01");
			dicNewbieFight00026.Add("animation","");
			dicNewbieFight00026.Add("position",new Object[]{34.59f,0,19.93f});
			dicNewbieFight00026.Add("coordinate",new Object[]{34,19});
			dicNewbieFight00026.Add("rotation",new Object[]{0,310.09f,0});
			dicNewbieFight00026.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00026.Add("objType",2);
			dicNewbieFight00027.Add("idOrPath","s102_01");
			dicNewbieFight00027.Add("animation","");
			dicNewbieFight00027.Add("position",new Object[]{21.55f,0.15f,17.79f});
			dicNewbieFight00027.Add("coordinate",new Object[]{21,18});
			dicNewbieFight00027.Add("rotation",new Object[]{0,146.34f,0});
			dicNewbieFight00027.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00027.Add("objType",2);
			dicNewbieFight00028.Add("idOrPath","Role/s003.prefab");
			dicNewbieFight00028.Add("animation","die1");
			dicNewbieFight00028.Add("position",new Object[]{21.86f,0.02f,18.18f});
			dicNewbieFight00028.Add("coordinate",new Object[]{22,18});
			dicNewbieFight00028.Add("rotation",new Object[]{0,210.4f,0});
			dicNewbieFight00028.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00028.Add("objType",3);
			dicNewbieFight00029.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00029.Add("animation","die1");
			dicNewbieFight00029.Add("position",new Object[]{31.23f,0.02f,18.18f});
			dicNewbieFight00029.Add("coordinate",new Object[]{31,18});
			dicNewbieFight00029.Add("rotation",new Object[]{0,60.89f,0});
			dicNewbieFight00029.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00029.Add("objType",3);
			dicNewbieFight00030.Add("idOrPath","s102_01");
			dicNewbieFight00030.Add("animation","");
			dicNewbieFight00030.Add("position",new Object[]{29.21f,0.12f,17.79f});
			dicNewbieFight00030.Add("coordinate",new Object[]{24,17});
			dicNewbieFight00030.Add("rotation",new Object[]{0,212.33f,0});
			dicNewbieFight00030.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00030.Add("objType",2);
			dicNewbieFight00031.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00031.Add("animation","die2");
			dicNewbieFight00031.Add("position",new Object[]{9.23f,0,10.18f});
			// Here coordinate {15,16} is far from position x 9.23, z 10.18, which again shows that
			// no rule in this code ties the two arrays together.
			dicNewbieFight00031.Add("coordinate",new Object[]{15,16});
			dicNewbieFight00031.Add("rotation",new Object[]{0,46.35f,0});
			dicNewbieFight00031.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00031.Add("objType",3);
			dicNewbieFight00032.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00032.Add("animation","die1");
			dicNewbieFight00032.Add("position",new Object[]{44.19f,0.02f,11.4f});
			dicNewbieFight00032.Add("coordinate",new Object[]{39,16});
			dicNewbieFight00032.Add("rotation",new Object[]{0,161.69f,0});
			dicNewbieFight00032.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00032.Add("objType",3);
			dicNewbieFight00033.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00033.Add("animation","die1");
			dicNewbieFight00033.Add("position",new Object[]{20.82f,0.05f,13.21f});
			dicNewbieFight00033.Add("coordinate",new Object[]{21,15});
			dicNewbieFight00033.Add("rotation",new Object[]{0,12.77f,0});
			dicNewbieFight00033.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00033.Add("objType",3);
			dicNewbieFight00034.Add("idOrPath","Role/s003.prefab");
			dicNewbieFight00034.Add("animation","die1");
			dicNewbieFight00034.Add("position",new Object[]{38.01f,0.05f,10.67f});
			dicNewbieFight00034.Add("coordinate",new Object[]{36,15});
			dicNewbieFight00034.Add("rotation",new Object[]{0,80.25f,0});
			dicNewbieFight00034.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00034.Add("objType",3);
			dicNewbieFight00035.Add("idOrPath","Role/s003.prefab");
			dicNewbieFight00035.Add("animation","die1");
			dicNewbieFight00035.Add("position",new Object[]{19.63f,0.05f,9.03f});
			dicNewbieFight00035.Add("coordinate",new Object[]{20,12});
			dicNewbieFight00035.Add("rotation",new Object[]{0,145.52f,0});
			dicNewbieFight00035.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00035.Add("objType",3);
			dicNewbieFight00036.Add("idOrPath","s102_01");
			dicNewbieFight00036.Add("animation","");
			// Position z may be negative, -5.95 here, while coordinate stays positive at {29,7}.
			// Nothing here checks either array against a range.
			dicNewbieFight00036.Add("position",new Object[]{29.21f,0.08f,-5.95f});
			dicNewbieFight00036.Add("coordinate",new Object[]{29,7});
			dicNewbieFight00036.Add("rotation",new Object[]{0,275.28f,0});
			dicNewbieFight00036.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00036.Add("objType",2);
			dicNewbieFight00037.Add("idOrPath","b1011_01");
			dicNewbieFight00037.Add("animation","");
			dicNewbieFight00037.Add("position",new Object[]{46.74f,0.2f,3.42f});
			dicNewbieFight00037.Add("coordinate",new Object[]{45,4});
			dicNewbieFight00037.Add("rotation",new Object[]{0,0,0});
			dicNewbieFight00037.Add("scale",new Object[]{1,1,1});
			dicNewbieFight00037.Add("objType",1);
			dicNewbieFight00038.Add("idOrPath","Role/s001.prefab");
			dicNewbieFight00038.Add("animation","die1");
			dicNewbieFight00038.Add("position",new Object[]{47.19f,0.02f,-16.24f});
			dicNewbieFight00038.Add("coordinate",new Object[]{40,3});
			dicNewbieFight00038.Add("rotation",new Object[]{0,169.47f,0});
			dicNewbieFight00038.Add("scale",new Object[]{1,1,1});
			// Last entry. A new one must be declared, filled and also appended to the array below,
			// or it is never reachable from data.
			dicNewbieFight00038.Add("objType",3);
	
	// Stores all 38 entries as one Object[] under a single key, in the order listed. That order
	// runs by the second coordinate value from 45 down to 3 and, within equal values, by the first
	// value ascending, for example {16,31}, {38,31}, {42,31}. Because the value is an array and
	// not a dictionary, reaching an entry takes GetData, a cast to Object[] and an index.
	dictionary.Add("newbie_fight",new Object[]{
	dicNewbieFight00001,dicNewbieFight00002,dicNewbieFight00003,dicNewbieFight00004,dicNewbieFight00005,dicNewbieFight00006,dicNewbieFight00007,dicNewbieFight00008,dicNewbieFight00009,dicNewbieFight00010,dicNewbieFight00011,dicNewbieFight00012,dicNewbieFight00013,dicNewbieFight00014,dicNewbieFight00015,dicNewbieFight00016,dicNewbieFight00017,dicNewbieFight00018,dicNewbieFight00019,dicNewbieFight00020,dicNewbieFight00021,dicNewbieFight00022,dicNewbieFight00023,dicNewbieFight00024,dicNewbieFight00025,dicNewbieFight00026,dicNewbieFight00027,dicNewbieFight00028,dicNewbieFight00029,dicNewbieFight00030,dicNewbieFight00031,dicNewbieFight00032,dicNewbieFight00033,dicNewbieFight00034,dicNewbieFight00035,dicNewbieFight00036,dicNewbieFight00037
	,dicNewbieFight00038
	});
	// Publishing the finished table only at the end means data is never seen half-filled.
	data = dictionary;
    }
		
	/// <summary>
	/// Returns the shared table itself, not a copy, so anything a caller adds, removes or replaces
	/// in it is seen by every later call to GetData and GetValueByKey.
	/// </summary>
	public static Dictionary<Object,Object> GetData(){
				return data;
		}

		/// <summary>
		/// Looks up data[id], casts the result to a dictionary and returns the value stored under
		/// key. Keys use default object equality, so a string key only matches an equal string,
		/// never an int or other type.
		/// </summary>
		public static Object GetValueByKey(Object id,Object key){
				try {
						// The indexer throws KeyNotFoundException for an unknown id and
						// ArgumentNullException for a null one, and the cast throws
						// InvalidCastException when the stored value is anything other than a
						// Dictionary<Object,Object>. All of these land in the catch below.
						Dictionary<Object,Object> objValue = (Dictionary<Object,Object>)data[id];
						return objValue[key];
				} catch (Exception) {
						// Null stands for every kind of failure alike, so callers cannot tell
						// which step failed and must null-check before casting or unboxing the
						// result.
						return null;
				}
		}
}
