/*
 * String and byte helpers for slash-separated paths, type-and-level ids, UTF-8 and little-endian
 * int conversion, nickname length checks, and colour markup. Ids built by GetIdFromTypeLevel are
 * taken apart again by GetTypeFromId and GetLevelFromId. Text length counts wide characters as two
 * units, and CheckNickNameLen sorts names by that length.
 */
using UnityEngine;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

public class UtilString : UnityEngine.Object
{
	public static string GetChildPath(string path)
	{
		if (string.IsNullOrEmpty(path))
		{
			return string.Empty;
		}
		
		int start = 0;
		if (path[0] == '/')
		{
			start = 1;
		}
		
		// Skips the first segment: "/a/b/c" gives "b/c", "a/b" gives "b", and "a" gives "".
		start = path.IndexOf("/", start);
		if (start < 0)
		{
			return string.Empty;
		}
		
		return path.Substring(start + 1);
	}
	
	public static string GetChildName(string path)
	{
		if (path == null)
		{
			return string.Empty;
		}
		
		// "a/b/c" gives "c", and a path without a slash comes back whole.
		int pos = path.LastIndexOf("/");
		if (pos < 0)
		{
			return path;
		}
		
		return path.Substring(pos + 1);
	}
	
	public static string GetParentPath(string path)
	{
		if (path == null)
		{
			return string.Empty;
		}
		
		// "a/b/c" gives "a/b", and "/a" gives "".
		int pos = path.LastIndexOf("/");
		if (pos < 0)
		{
			return string.Empty;
		}
		
		return path.Substring(0, pos);
	}
	
	public static string GetParentName(string path)
	{
		if (path == null)
		{
			return string.Empty;
		}
		
		
		// Cuts at the first slash, so "a/b/c" gives "a", and a leading slash gives "".
		int pos = path.IndexOf("/");
		if (pos < 0)
		{
			return string.Empty;
		}
		
		return path.Substring(0, pos);
	}
	
	public static string GetIdFromTypeLevel(string type, int level)
	{
		// The level is padded to two digits, so ("b", 5) gives "b_05". The two getters below cut a
		// fixed three and two characters, so only levels 0–99 round-trip.
		return string.Format("{0:s}_{1:d02}", type, level);
	}
	
	public static string GetTypeFromId(string id)
	{
		return id.Substring(0, id.Length - 3);
	}
	
	public static int GetLevelFromId(string id)
	{
		return int.Parse(id.Substring(id.Length - 2, 2));
	}
	
	public static string BytesToString(byte[] bytes)
	{
		return (Encoding.UTF8.GetString(bytes));
	}
	
	public static byte[] StringToBytes(string str)
	{
		if (string.IsNullOrEmpty(str))
		{
			return (new byte[0]);
		}
		
		return (Encoding.UTF8.GetBytes(str));
	}
	
	public static byte[] IntToBytes(int i)
	{
		byte[] bytes = BitConverter.GetBytes(i);
		
		// Reversing on big-endian hosts makes the result little-endian on every platform.
		if (!BitConverter.IsLittleEndian)
		{
			ArrayList arrayList = new ArrayList(bytes);
			arrayList.Reverse();
			arrayList.CopyTo(bytes);
		}
		
		return (bytes);
	}
	
	public static int BytesToInt(byte[] data)
	{
		// On big-endian hosts this reverses the caller's array in place before reading it.
		if (!BitConverter.IsLittleEndian)
		{
			ArrayList arrayList = new ArrayList(data);
			arrayList.Reverse();
			arrayList.CopyTo(data);
		}
		
   		return BitConverter.ToInt32(data, 0);
	}
	
	//合并byteArray
	public static byte[] ConcatByteArray(params byte[][] byteArrList)
	{
		// The first pass sums the lengths so the result is allocated once, and the second pass
		// copies each array at its running offset.
		int nLen = 0;
		foreach(byte[] temp in byteArrList)
		{
			nLen += temp.Length;
		}
		byte[] byteArr = new byte[nLen];
		
		int nPosition = 0;
		foreach (byte[] temp in byteArrList)
		{
			temp.CopyTo(byteArr, nPosition);
			nPosition += temp.Length;
		}
		return byteArr;
	}
	
	public static bool isManualPwd(string pwd)
	{
		// Accepts one or more ASCII letters or digits only, so an empty string fails.
		string patternStr = @"^[A-Za-z0-9]+$";
		
		return Regex.IsMatch(pwd, patternStr);
	}
	
	public static int GetTextLength(string str)
	{
		int i = 0;
		foreach (char c in str)
		{
			// Characters at or above 0xFF count as two, so "ab中" measures 4.
			i += (c >= 0xFF ? 2 : 1);
		}
		return i;
	}
	
	public static int CheckNickNameLen(string name)
	{
		int len = GetTextLength(name);
		
		// Returns -1 below 4 units, 1 above 10, and 0 otherwise; two CJK characters measure 4 and
		// pass.
		if(len < 4)
		{
			return -1;
		}
		else if(len > 10)
		{
			return 1;
		}
		else
			return 0;
	}
	
	public static bool CompareStrs(string[] a, string[] b)
	{
		// Two nulls are equal, one null is not, and otherwise the arrays must have the same length
		// and equal elements in the same positions.
		if (a == null && b == null)
		{
			return (true);
		}
		
		if (a != null && b != null && a.Length == b.Length)
		{
			for (int i = 0; i < a.Length; ++i)
			{
				if (a[i] != b[i])
				{
					return (false);
				}
			}
			
			return true;
		}
		
		return (false);
	}
	
	public static string FormatColor(string s, string colorFormat)
	{
		// Wraps text in an [RRGGBB] … [-] tag, so FormatRed("x") gives "[FF0000]x[-]".
		return (string.Format("[{0:s}]{1:s}[-]", colorFormat, s));
	}
	
	public static string FormatRed(string s)
	{
		return (UtilString.FormatColor(s, "FF0000"));
	}
	
	public static string FormatGreen(string s)
	{
		return (UtilString.FormatColor(s, "00FF00"));
	}
	
	public static string FormatBlue(string s)
	{
		return (UtilString.FormatColor(s, "0000FF"));
	}
	
	public static string FormatWhite(string s)
	{
		return (UtilString.FormatColor(s, "FFFFFF"));
	}
	
	public static int TimeToSeconds(string s)
	{	
		// Expects at least three colon-separated parts, so "01:02:03" gives 3723.
		string[] xx = s.Split(':');
		
		string hh = xx[0];
		string mm = xx[1];
		string ss = xx[2];
		return Convert.ToInt32(hh) * 3600 + Convert.ToInt32(mm) * 60 + Convert.ToInt32(ss);
	}
	
	
	public static string GetLevelString(int level)
	{
		string str = string.Empty;
		// Adds one star per level; zero or a negative level gives an empty string.
		for(int i=0; i< level; i++)
		{
			str += "★";
		}
		return str;
	}
}
