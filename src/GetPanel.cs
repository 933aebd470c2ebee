/*
 * Shows the rewards queued in GetPanelMgr and applies them to the player's data while it builds
 * each entry. On every enable, CreateItem clears goTable. For each GetInfo it then fills the
 * matching template's labels and sprites, updates UserInfoMgr and clones the template into
 * goTable. Fragments for heroes already owned and albums already unlocked turn into diamonds,
 * which are summed in the loop and added in one step. Closing runs GetPanelMgr's callback once and
 * clears it.
 */
using UnityEngine;
using System.Collections.Generic;

//获得界面
public class GetPanel : BaseWindow
{
	public GameObject goTable;
	
	public GameObject goFragmentItem;
	public UISprite sprFragmentIcon;
	public UILabel labFragmentName;
	public UILabel labFragmentNum;
	
	public GameObject goAlbum;
	public UILabel labAlbumNum;
	
	public GameObject goKey;
	public UISprite sprKey;
	public UILabel labKeyNum;
	
	public GameObject goDiamond;
	public UISprite sprDiamond;
	public UILabel labDiamondNum;
	
	public GameObject goPower;
	public UISprite sprPower;
	public UILabel labPowerNum;
	
	public GameObject goCover;
	public UISprite sprCover;
	public UILabel labCoverNum;
	
	public GameObject goMagnet;
	public UISprite sprMagnet;
	public UILabel labMagnetNum;
	
	public GameObject goRevive;
	public UISprite sprRevive;
	public UILabel labReviveNum;
	
	public GameObject goInvincible;
	public UISprite sprInvincible;
	public UILabel labInvincibleNum;
	
	public GameObject goHero;
	public UISprite sprHero;

	public GameObject goTellFare;
	public UISprite sprTellfare;
	
	public UILabel labFragmentTips;
	public UILabel labAlbumTips;
	public UIButton btnClose;

	/// <summary>
	/// Diamond totals from duplicate fragments and albums, built up within one CreateItem pass and
	/// reset to zero at its end.
	/// </summary>
	private int _nFragmentToDiamondNum = 0;
	private int _nAlbumToDiamondNum = 0;

	private bool _bInitListener = false;

	//图片的合集
	public UISprite sprTitleText;

	/// <summary>
	/// Indexed by album group minus one, so group 1 uses the first atlas.
	/// </summary>
	public List<UIAtlas> listAtlas;

	void Awake()
	{
		InitData();
	}
	
	void OnEnable()
	{
		initUI();
		AddListener();
		// CreateItem runs on every enable and grants the rewards in getInfoList while it builds
		// them.
		CreateItem();

		ISingleton<SoundManager>.Instance().PlayAudio("effect_get_hint", false, true);
	}
	
	void OnDisable()
	{
		RemoveListener();
	}

	private void initUI()
	{

	}
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	private void InitData()
	{
	}
	
	/// <summary>
	/// 绑定监听事件
	/// </summary>
	private void AddListener()
	{
		if(_bInitListener)
		{
			return;
		}
		_bInitListener = true;
		
		UtilityFunction.AddButtonClickListener(btnClose, OnClickBtnClose);
	}
	
	/// <summary>
	/// 解除绑定监听事件
	/// </summary>
	private void RemoveListener()
	{
		if(!_bInitListener)
		{
			return;
		}
		_bInitListener = false;

		UtilityFunction.RemoveButtonClickListener(btnClose);
	}
	
	/// <summary>
	/// 关闭界面
	/// </summary>
	/// <param name="go">Go.</param>
	private void OnClickBtnClose(GameObject go)
	{
		// The window closes before the callback runs, and the callback is cleared so it fires at
		// most once per ShowGetPanel.
		ISingleton<UIWindowManager>.Instance().CloseWindow(UIWindowID.EN_UIWID_GET_PANEL);
		if(ISingleton<GetPanelMgr>.Instance().callback != null)
		{
			ISingleton<GetPanelMgr>.Instance().callback();
			ISingleton<GetPanelMgr>.Instance().callback = null;
		}
	}
	
	/// <summary>
	/// 创建获得内容展示
	/// </summary>
	private void CreateItem()
	{
		// Removes the entries of the previous showing so only the current list is displayed.
		NGUITools.DestroyChildren(goTable.transform);
		List<GetInfo> list = ISingleton<GetPanelMgr>.Instance().getInfoList;
		for(int i = 0; i < list.Count; ++i)
		{
			GetInfo info = list[i];
			if(info.eType == GetPropType.kFragment)
			{
				int heroID = 0;
				// A parse failure leaves heroID at 0, so a fragment with a missing or non-numeric
				// parameter is skipped by the check below.
				int.TryParse(info.strParam, out heroID);
				if(heroID <= 0)
				{
					continue;
				}
			
				//显示图片
				SelectHeroConfig selectHero = ISingleton<SelectHeroConfigMgr>.Instance()
					.GetSelectHeroConfigByHeroID(heroID);
				
				// Labels are set on the template before it is cloned, so each clone keeps the
				// values current at that moment; the template ends up holding the last entry's
				// values.
				sprFragmentIcon.spriteName = selectHero.strHeroIcon;
				labFragmentName.text = selectHero.strHeroName;
				
				labFragmentNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);

				HeroOwnInfo hero = ISingleton<UserInfoMgr>.Instance().GetHeroOwnInfo(heroID);

				// No diamonds are given for hero IDs 1001, 1002 and 1003. For any other owned hero
				// each fragment is worth FragmentToDiamond, e.g. 3 fragments at a rate of 10 add
				// 30.
				if(hero.nHeroID == 1001 || hero.nHeroID == 1002 || hero.nHeroID == 1003)
				{
				}
				else
				{
					if(hero.bGet)
					{
						//转成钻石
						_nFragmentToDiamondNum += info.nNum * ISingleton<UserInfoMgr>.Instance().FragmentToDiamond;
					}
				}

				ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(heroID, hero);
				
				NGUITools.AddChild(goTable, goFragmentItem).SetActive(true);
				
			}else if(info.eType == GetPropType.kAlbum)
			{
				// The parameter must have exactly two comma-separated parts, group then unit:
				// "2,5" gives group 2, unit 5 and sprite Album2_5, and anything else is skipped.
				string[] groupStr = info.strParam.Split(',');
				if(groupStr.Length != 2)
				{
					continue;
				}
				
				int groupID = 0;
				int unitID = 0;
				int.TryParse(groupStr[0], out groupID);
				int.TryParse(groupStr[1], out unitID);
				
				labAlbumNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				bool bUnLock = ISingleton<UserInfoMgr>.Instance().GetAlbumState(groupID, unitID).bUnlock;
				// An album already unlocked pays AlbumToDiamond diamonds per unit received; a new
				// one is only marked unlocked and pays nothing.
				if(bUnLock)
				{
					//转成钻石
					_nAlbumToDiamondNum += info.nNum * ISingleton<UserInfoMgr>.Instance().AlbumToDiamond;
				}
				else
				{
					//设置已解锁
					ISingleton<UserInfoMgr>.Instance().SetAlbumState(groupID, unitID, true);
				}
				
				//图片
				GameObject go = NGUITools.AddChild(goTable, goAlbum);
				UISprite spr = go.transform.FindChild("sprAlbum").GetComponent<UISprite>();
				spr.atlas = listAtlas[groupID - 1];
				spr.spriteName = "Album" + groupID + "_" + unitID;
				go.SetActive(true);
				
			}else if(info.eType == GetPropType.kKey)
			{
				labKeyNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				
				// Keys, diamonds and power are added straight to the player's totals.
				ISingleton<UserInfoMgr>.Instance().Key += info.nNum;
				
				NGUITools.AddChild(goTable, goKey).SetActive(true);
				
			}else if(info.eType == GetPropType.kDiamond)
			{
				labDiamondNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				
				ISingleton<UserInfoMgr>.Instance().Diamond += info.nNum;
				
				NGUITools.AddChild(goTable, goDiamond).SetActive(true);
				
			}else if(info.eType == GetPropType.kPower)
			{
				labPowerNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				
				ISingleton<UserInfoMgr>.Instance().Power += info.nNum;
				
				NGUITools.AddChild(goTable, goPower).SetActive(true);
				
			}else if(info.eType == GetPropType.kCover)
			{
				labCoverNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);

				// Props are read, raised by nNum and written back with SetPropInfo.
				PropInfo propInfo = ISingleton<UserInfoMgr>.Instance().GetPropInfo((int)PropType.kCover);
				propInfo.nNum += info.nNum;
				ISingleton<UserInfoMgr>.Instance().SetPropInfo((int)PropType.kCover,propInfo);
				
				NGUITools.AddChild(goTable, goCover).SetActive(true);
				
			}else if(info.eType == GetPropType.kMagnet)
			{
				labMagnetNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				
				PropInfo propInfo = ISingleton<UserInfoMgr>.Instance().GetPropInfo((int)PropType.kMagnet);
				propInfo.nNum += info.nNum;
				ISingleton<UserInfoMgr>.Instance().SetPropInfo((int)PropType.kMagnet,propInfo);
				
				NGUITools.AddChild(goTable, goMagnet).SetActive(true);
				
			}else if(info.eType == GetPropType.kRevive)
			{
				labReviveNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				
				PropInfo propInfo = ISingleton<UserInfoMgr>.Instance().GetPropInfo((int)PropType.kRevive);
				propInfo.nNum += info.nNum;
				ISingleton<UserInfoMgr>.Instance().SetPropInfo((int)PropType.kRevive,propInfo);
				
				NGUITools.AddChild(goTable, goRevive).SetActive(true);
				
			}else if(info.eType == GetPropType.kInvincible)
			{
				labInvincibleNum.text = ISingleton<LocalizationMgr>.Instance().GetString("GetPanel_GetNum", info.nNum);
				
				PropInfo propInfo = ISingleton<UserInfoMgr>.Instance().GetPropInfo((int)PropType.kInvincible);
				propInfo.nNum += info.nNum;
				ISingleton<UserInfoMgr>.Instance().SetPropInfo((int)PropType.kInvincible,propInfo);
				
				NGUITools.AddChild(goTable, goInvincible).SetActive(true);
				
			}else if(info.eType == GetPropType.kHero)
			{
				// A hero entry grants full ownership with a fresh HeroOwnInfo, then refreshes hero
				// achievements; an unparsable parameter gives hero ID 0.
				int heroID = 0;
				int.TryParse(info.strParam, out heroID);
				HeroOwnInfo hero = new HeroOwnInfo();
				hero.bGet = true;
				hero.nHeroID = heroID;
				ISingleton<UserInfoMgr>.Instance().SetHeroOwnInfo(heroID, hero);
				ISingleton<UserInfoMgr>.Instance().reflashHeroAchievement();

				GameObject go = NGUITools.AddChild(goTable, goHero);
				UISprite spr = go.transform.FindChild("spr").GetComponent<UISprite>();
				spr.spriteName = "hero_" + heroID.ToString();
				go.SetActive(true);
				
			} else if (info.eType == GetPropType.kTellFare){
				// Tell-fare and traffic entries share the goTellFare template and only show the
				// amount with 元 or M appended; they leave UserInfoMgr unchanged.
				GameObject go = NGUITools.AddChild (goTable, goTellFare);
				UISprite spr = go.transform.FindChild("spr").GetComponent<UISprite>();
				spr.spriteName = "shop_item_tellfare";
				UILabel lab = go.transform.FindChild("labNum").GetComponent<UILabel>();
				lab.text = info.nNum.ToString() + "元";
				go.SetActive(true);
			} else if (info.eType == GetPropType.kTraffic){
				GameObject go = NGUITools.AddChild(goTable, goTellFare);
				UISprite spr = go.transform.FindChild("spr").GetComponent<UISprite>();
				spr.spriteName = "shop_item_traffic";
				UILabel lab = go.transform.FindChild("labNum").GetComponent<UILabel>();
				lab.text = info.nNum.ToString() + "M";
				go.SetActive(true);
			}

				
		}
		
		//判断碎片和图鉴是否已解锁
		if(_nFragmentToDiamondNum + _nAlbumToDiamondNum > 0)
		{
			// All conversions are paid in one addition after the loop, e.g. 30 from fragments plus
			// 20 from albums adds 50 diamonds.
			ISingleton<UserInfoMgr>.Instance().Diamond += _nFragmentToDiamondNum + _nAlbumToDiamondNum;
		}
		_nFragmentToDiamondNum = 0;
		_nAlbumToDiamondNum = 0;
	}
}

//获得信息
public class GetInfo
{
	public GetPropType eType;
	public int nNum;
	/// <summary>
	/// Hero ID for fragment and hero entries, "group,unit" for album entries; other types ignore
	/// it.
	/// </summary>
	public string strParam = string.Empty;
}
