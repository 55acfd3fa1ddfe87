/*
 * Holds settings and status flags for an SDK login and payment integration as public static
 * fields. Flags such as inited, logined and initRetryTimes start at false or 0 and can be
 * overwritten by any code.
 */
using UnityEngine;
public static class UCConfig{
	public static bool debugMode=false;//是否是调试模式
	public static bool enablePayHistory=false;//是否允许sdk打开查询订单页面
	public static bool enableLogout=false;//是否允许sdk提供注销接口
	public static bool inited=false;//是否初始化成功
	public static int initRetryTimes=0;//初始化重试的次数
	public static bool logined=false;//登录是否成功
	public static int 		cpid		  =0;                  //研发分配的cpid
	public static int 		gameid		  =0;                  //研发分配的gameid
	public static int 		serverid	  =0;                 //研发分配的serverid
	public static string    servername	  ="内测服";             //服务器名称
	public static int       logLevel      =2;                    //取值范围0-3，0无debug输出，1最少，2中，3最详细
	public static int 		orientation   =1;                    //屏幕方向取值0或1，0为横屏，1为竖屏
    public static int loginUISwitch = 1;    //登录UI样式切换：0显示所有，1显示用户名、密码，2显示游客登录
}
