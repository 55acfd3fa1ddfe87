/*
 * Drives a discount-sale activity panel whose state is held in static fields and parsed from
 * server data by InitAllStates. InitData or UpdateDiscountSaleData store the data and re-parse it;
 * the panel shows either a draw section or a buy section, plus a ten-step progress area at the
 * bottom. Drawing sends RPC 1075 and starts LuckyDraw rolling, then StopDraw shows the discount
 * once server data has set it. The buy and pick buttons check state locally before sending RPC
 * 1076 or 1081, and op_code 2 or 3 in the returned data shows a success tip. InitData must run
 * before Open or any button handler, because they read discountData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DiscountSale  {
////////////////////////////////////////////////////////
//数据缓存
///////////////////////////////////////////
    private static int todayBuyState = -1;
    public static string dataIndex = "5";
    public static LoginActivityBean discountData;
    
    /////////////////////////////////////////////////////
    //道具句柄
    /////////////////////////////////////////////////
    private static Transform rootTr;
    private static Transform drawBtnTr;
    
    /// <summary>
    /// Computed from sale_off; 0 means nothing has been drawn yet.
    /// </summary>
    private static int discount;    //折扣
    private static int buyDay;      //购买天数
    /// <summary>
    /// op_code from the server: 2 means a purchase succeeded and 3 means the final prize was picked
    /// up.
    /// </summary>
    private static int actionState; //上一个动作状态

    /// <summary>
    /// True between StartDraw and a successful StopDraw; it stops InitAllStates from redrawing the
    /// panel while the sign is rolling.
    /// </summary>
    private static bool isInDrawing = false;
    public static void InitData(LoginActivityBean data)
    {
        discountData = data;
        InitAllStates();
    }
    
    /// <summary>
    /// Replaces only the data map on the existing bean, so InitData must have set discountData
    /// first.
    /// </summary>
    public static void UpdateDiscountSaleData(Dictionary<string, object> data)
    {
        discountData.data= data;
        InitAllStates();
    }
    
    //////////////////////////////////////////////////////////
    //界面控制
    public static void Open()
    {
        MainInfo.JustActive();
        if (!rootTr)
        {
            Init();
        }
        else
        {
            rootTr.gameObject.SetActive(true);
        }

        ShowDrawDiscount(CanDrawShow());
        UpdateBottomUI();
    }

    public static void Close()
    {
        Clear();
    }

    public static void Clear()
    {
        UIManager.DestoryUI(rootTr);
        rootTr = null;
        isInDrawing = false;
    }

    /////////////////////////////////////////////////////
    //服务器交互所调用的函数
    /////////////////////////////////////////////////////
    private static void InitAllStates()
    {
        // Missing or empty data leaves every field at its previous value and shows no tip.
        if (discountData.data==null||discountData.data.Count <= 0)
        {
            return;
        }
        //从服务器获取的数据
        discount = (int)(10*Convert.ToDouble(discountData.data["sale_off"]));
        todayBuyState = UtilMath.GetJsonInt(discountData.data["buy_status"]);
        buyDay = UtilMath.GetJsonInt(discountData.data["day"]);
        actionState = UtilMath.GetJsonInt(discountData.data["op_code"]);
        UtilLog.LogNormal("抽到的折扣是:\t" + discount);
        //如果界面已经打开，更新界面
        if (null != rootTr && rootTr.gameObject.activeInHierarchy &&!isInDrawing)
        {
            ShowDrawDiscount(CanDrawShow());
            UpdateBottomUI();
        }
        
        switch (actionState)
        {
            case 2:
                TinyTip.Instance().SetTip("购买特购商品成功！!");
                break;
            case 3:
                TinyTip.Instance().SetTip("领取终极大奖成功！!");
                break;
            default:
                break;
        }
    }
    
    //抽取折扣
    private static void DrawDiscount()
    {
        // The draw request carries no arguments; the result comes back as new data through
        // UpdateDiscountSaleData.
        TcpRpc.Call(1075, null);
    }
    //领取最终奖励
    private static void PickPrize()
    {
        TcpRpc.Call(1081, null);
    }
    //购买折扣商品
    private static void BuyGoods()
    {
        TcpRpc.Call(1076, null);
    }

    ////////////////////////////////////////////////////////////
    //界面控制
    //////////////////////////////////////////////////////
    //创造实例
    private static void Init()
    {
        // Registers StartDraw on the draw button; StartDraw later re-registers the same path with
        // StopDraw.
        rootTr = UIManager.InstantiateToParent("UI/DiscountSale/DiscountSalePanel", "/UIRoot/Camera/Stretch/StretchPanel", "DiscountSalePanel");
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/DrawDiscount/DrawBtn", StartDraw);
        drawBtnTr = UIManager.GetUITransform("/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/DrawDiscount/DrawBtn");
    }

    //-----------------------------------------------------
    //开始抽取折扣
    private static void StartDraw(object args)
    {
        // The request goes out before rolling starts, so the server's discount can arrive while
        // the sign is still moving.
        isInDrawing = true;
        DrawDiscount();
        LuckyDraw.StartDraw();

        drawBtnTr.Find("Label").GetComponent<UILabel>().text = "停止";
        UIEventManager.RegisterClickEvent("/UIRoot/Camera/Stretch/StretchPanel/DiscountSalePanel/DrawDiscount/DrawBtn", StopDraw);
    }
    //停止抽取折扣
    private static void StopDraw(object args)
    {
        // A discount of 0 means the server result has not arrived yet, so the click is ignored and
        // the sign keeps rolling.
        if (discount == 0)
        {
            return;
        }
        isInDrawing = false;
        LuckyDraw.StopDraw(discount);

        drawBtnTr.Find("Label").GetComponent<UILabel>().text = string.Format("抽到{0}折！", discount);
        // Disabling the collider stops further clicks on the draw button.
        drawBtnTr.GetComponent<BoxCollider>().enabled = false;
        // Once discount is above 0, CanDrawShow returns false, which switches the panel to the buy
        // section.
        ShowDrawDiscount(CanDrawShow());
    }

    //界面显示（抽取/购买）
    private static void ShowDrawDiscount(bool show)
    {
        //已经销毁了
        if (!rootTr)
        {
            return;
        }
        // The buy labels are refreshed before that section is shown.
        if (!show)
        {
            UpdateBuyPart();
        }
        rootTr.Find("BuyGoods").gameObject.SetActive(!show);
        rootTr.Find("DrawDiscount").gameObject.SetActive(show);
    }

    //显示抽取的判断
    private static bool CanDrawShow()
    {
        // The draw section is shown only while no discount is set and the activity's end time is
        // still ahead of server time.
        return discount <= 0 && discountData.end_time > TimeManager.GetServerTime(); 
    }

    //这个可领取状态
    private static bool CanPickPrize()
    {
        // The final prize can be picked up only on day 10 after that day's purchase.
        return (buyDay == 10 && todayBuyState == 1);
    }
    //这个可购买
    private static bool CanBuyGoods()
    {
        return (todayBuyState < 1);
    }

    //购买界面
    private static void UpdateBuyPart()
    {
        if (!rootTr)
        {
            return;
        }

        //修改折扣
        rootTr.Find("BuyGoods/CurDiscount").GetComponent<UILabel>().text = 
            IsActivityOver() ? "活动已结束！" : string.Format("恭喜你抽到{0}折！", discount);
        
        //修改价格
        int prePrice = DiscountInfo.GetPrice(buyDay);

        //折扣价格
        rootTr.Find("BuyGoods/Marks/PrePrice").GetComponent<UILabel>().text = prePrice.ToString();
        // The price uses float maths, truncated: discount 7 and price 300 give 210.
        rootTr.Find("BuyGoods/Marks/NowPrice").GetComponent<UILabel>().text = string.Format("{0}", (int)((float)discount / 10 * prePrice));

        //修改图片
        rootTr.Find("BuyGoods/BuyBtn/Bg0").GetComponent<UISprite>().spriteName = CanBuyBtnActive() ? "button_01" : "button_04";

        //修改礼物盒
        List<int> goodsInfo = DiscountInfo.GetGoodsInfo(buyDay);

        //开启礼物盒要的奖励！
        for (int i = 0; i * 2 < goodsInfo.Count; i++)
        {
            int rewardID = goodsInfo[i * 2];
            int amount = goodsInfo[i * 2 + 1];

            List<RewardUIInfo> rewardUIInfos = RewardInfo.GetRewardUIInfo(rewardID);
            Transform rewardTr = null;

            for (int j = 0; j < rewardUIInfos.Count; j++)
            {
                rewardTr = rootTr.Find(string.Format("BuyGoods/GoodsList/Goods{0}", i * rewardUIInfos.Count + j + 1));
                UISprite sprite = rewardTr.Find("GiftIcon").GetComponent<UISprite>();
                LoginRewardItem.ChangeAtlas(string.Format("Atlas/{0}.prefab",
                                                          rewardUIInfos[j].altasName),
                                            sprite);
                sprite.spriteName = rewardUIInfos[j].iconName;
                // The amount shown is the UI entry's amount multiplied by the pair's amount.
                rewardTr.Find("Name").GetComponent<UILabel>().text = string.Format("{0}x{1}", rewardUIInfos[j].amount * amount,
                                                                              rewardUIInfos[j].assetName);
            }
        }
    }
    
    ///////////////////////////////////////////////
    //总体更新
    private static void UpdateBottomUI()
    {
        if (!rootTr)
        {
            return;
        }
        //进度条设置
        int progress = todayBuyState >= 1 ? buyDay : (buyDay -1);
        rootTr.Find("Bottom/ProgressBar").GetComponent<UISlider>().value = progress / 10f;
        rootTr.Find("Bottom/CurNum").GetComponent<UILabel>().text = string.Format("{0}/10", progress);

        //礼物盒设置
        int prizeId = DiscountInfo.GetFinalRewardId();

        List<RewardUIInfo> rewardUIInfos = RewardInfo.GetRewardUIInfo(prizeId);
        Transform rewardTr = null;

        //开启礼物盒要的奖励！
        for (int j = 0; j < rewardUIInfos.Count; j++)
        {
            rewardTr = rootTr.Find(string.Format("Bottom/Gift{0}", j + 1));
            UISprite sprite = rewardTr.Find("GiftIcon").GetComponent<UISprite>();
            LoginRewardItem.ChangeAtlas(string.Format("Atlas/{0}.prefab",
                                                      rewardUIInfos[j].altasName),
                                        sprite);
            sprite.spriteName = rewardUIInfos[j].iconName;
            rewardTr.Find("Name").GetComponent<UILabel>().text = 
                string.Format("{0}x{1}", rewardUIInfos[j].amount ,rewardUIInfos[j].assetName);
        }

        //是否领取按钮
        rootTr.Find("Bottom/PickBtn/Bg0").GetComponent<UISprite>().spriteName = CanPickBtnActive() ? "button_01" : "button_04";

        //是否激活最终标记！
        ActiveOverMark(IsActivityFinished());
    }

    //显示最终标记
    private static void ActiveOverMark(bool active)
    {
        if (null == rootTr) return ;
        rootTr.Find("Finish").gameObject.SetActive(active);
    }

    //更新按钮显示
    private static bool CanBuyBtnActive()
    {
        // Uses integer maths: price 333 at discount 7 gives 2331 / 10 = 233. OnBuyBtnClicked runs
        // the same gold test.
        return (DiscountInfo.GetPrice(buyDay) * discount /10 <= UserData.Instance.Gold) && CanBuyGoods() && !IsActivityOver();
    }
    //更新领取按钮显示
    private static bool CanPickBtnActive()
    {
        return CanPickPrize();
    }

    ///////////////////////////////////////////////
    //状态判断
    //是否完成了全部活动内容
    private static bool IsActivityFinished()
    {
        // Finished means the prize was picked up on day 10 or later, or the buy state is 2.
        return (buyDay >= 10 && actionState == 3)||todayBuyState == 2;
    }
    //活动是否结束了
    private static bool IsActivityOver()
    {
        return discountData.end_time <= TimeManager.GetServerTime();
    }
    #region "Buttons Click Callback Function"
    /////////////////////////////////////////////////////////
    //通过UIEventManager 静态表
    //////////////////////////////////////////////////////////
    //关闭按钮被点击了
    public static void OnCloseBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        Close();
    }

    //领取按钮被点击了
    public static void OnPickBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        if (IsActivityOver())
        {
            TinyTip.Instance().SetTip("活动已结束!");
            return ;
        }
        if (CanPickPrize())
        {
            PickPrize();
        }
        else
        {
            if (todayBuyState == 2)
            {
                TinyTip.Instance().SetTip("您已经领取过了最终奖励！!");
            }
            else
            {
                TinyTip.Instance().SetTip("当前不能领取，请继续购买！!");
            }
        }
    }

    //购买按钮被点击了
    public static void OnBuyBtnClicked(UIEventSender evtSender)
    {
        AudioManager.PlaySecondLevelBtnAudio();
        if (IsActivityOver())
        {
            TinyTip.Instance().SetTip("活动已结束!");
            return ;
        }
        else if (IsActivityFinished())
        {
            TinyTip.Instance().SetTip("活动已完成!");
            return ;
        }
        if (DiscountInfo.GetPrice(buyDay) * discount / 10 > UserData.Instance.Gold )
        {
            TinyTip.Instance().SetTip("您的军费不够，请充值！!");
            return ;
        }
        
        if ( CanBuyGoods())
        {
            BuyGoods();
        }
        else
        {
            TinyTip.Instance().SetTip("您今天已经购买了特购礼包，请明天再来！!");
        }
    }

#endregion 
}
