using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using Google.Protobuf;
using Lang;


public partial class LoginRewardData : ScriptableObject {

	/// <summary>
	/// Static, so every instance shares this one table.
	/// </summary>
	static Dictionary<object, object> data;

	public LoginRewardData() {
	}


	

}
