/*
 * Shows one ability's detail text as a row in the hero ability list. Each time the row is enabled,
 * it uses the current language to choose between the Chinese label and the other label.
 */
using UnityEngine;

/// <summary>
/// SelectHeroAbilityItem.cs属性子物体
/// </summary>
public class SelectHeroAbilityItem : MonoBehaviour {
    public UILabel labDetail;
    private SelectHeroAbilityItemInfo _itemInfo;
    public UILabel labDetailEng;
    public SelectHeroAbilityItem()
    {
    }

    void OnEnable()
    {
        initUI();
    }

    private void initUI()
    {
        if(ISingleton<LocalizationMgr>.Instance().GetLanguageType() == LanguageType.Chinese)
        {
            labDetail.gameObject.SetActive(true);
            labDetailEng.gameObject.SetActive(false);
        }else
        {
            labDetail.gameObject.SetActive(false);
            labDetailEng.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 设置属性的详细
    /// </summary>
    /// <param name="info"></param>
    public void SetData(SelectHeroAbilityItemInfo info)
    {
        if (info == null)
        {
            Logger.e("SelectHeroAbilityItem's setData's info is null");
            return;
        }
        _itemInfo = info;
        // Both labels get the same text, so whichever label initUI leaves visible is filled.
        // Activating the object at the end runs OnEnable if the row was inactive, and OnEnable
        // picks that label.
        labDetail.text = info.strDetail;
        labDetailEng.text = info.strDetail;

        this.gameObject.SetActive(true);
    }


}
