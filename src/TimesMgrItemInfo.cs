/*
 * Holds a duration both as total milliseconds and as day, hour, minute, second and millisecond
 * parts. CalcTotalToEach derives the parts from a total, and CalcEachToTotal derives the total
 * from given parts. TimeToString fills localized templates from LocalizationMgr with the stored
 * parts. A callback taking this item and a bool is stored for callers to read or replace.
 */
using UnityEngine;

public class TimesMgrItemInfo
{
   
    long            _nMillisecond;
    long            _nSecond;
    long            _nMinute;
    long            _nHour;
    long            _nDay;
    long            _nTotalTime;

    private System.Action<TimesMgrItemInfo, bool> _timeCallback;

    public TimesMgrItemInfo(long       nSecond,
                            long       nMinute,
                            long       nHour,
                            long       nDay,
                            System.Action<TimesMgrItemInfo, bool> callback)
    {
        _nMillisecond = 0;
        _nSecond = nSecond;
        _nMinute = nMinute;
        _nHour = nHour;
        _nDay = nDay;
        _timeCallback = callback;
        
        // This constructor leaves milliseconds at zero.
        CalcEachToTotal(0, nSecond, nMinute, nHour, nDay);
    }

    public TimesMgrItemInfo(long       nMillisecond,
                            long       nSecond,
                            long       nMinute,
                            long       nHour,
                            long       nDay,
                            System.Action<TimesMgrItemInfo, bool> callback)
    {
        _nMillisecond = nMillisecond;
        _nSecond = nSecond;
        _nMinute = nMinute;
        _nHour = nHour;
        _nDay = nDay;
        _timeCallback = callback;

        CalcEachToTotal(nMillisecond, nSecond, nMinute, nHour, nDay);
    }

    public TimesMgrItemInfo(long       nTotalTime,       
                            System.Action<TimesMgrItemInfo, bool> callback)
    {
        _nTotalTime = nTotalTime;
        _timeCallback = callback;

        // This constructor fills every part from the total alone.
        CalcTotalToEach(nTotalTime);
    }

    public long Millisecond { get { return _nMillisecond; } }
    public long Second { get { return _nSecond; } }
    public long Minute { get { return _nMinute; } }
    public long Hour { get { return _nHour; } }
    public long Day { get { return _nDay; } }
    public long TotalTime { get { return _nTotalTime; } }
	
    public System.Action<TimesMgrItemInfo, bool> timeCallback {
        get {
            return _timeCallback;
        }
        set 
        { 
            _timeCallback = value;
        }
    }

    /// <summary>
    /// For example, 90061001 gives 1 ms, 90061 % 60 = 1 s, 1501 % 60 = 1 min, 25 % 24 = 1 h and 1
    /// day. Days are not wrapped.
    /// </summary>
    public void CalcTotalToEach(long nTotalTime)
    {
        _nTotalTime = nTotalTime;

        // C# remainders keep the sign of the dividend, so a negative total gives negative parts:
        // -1500 yields -500 ms and -1 s.
        _nMillisecond = nTotalTime % 1000;
        _nSecond = ( nTotalTime / 1000 ) % 60;
        _nMinute = ( nTotalTime / 1000 / 60 ) % 60;
        _nHour = ( nTotalTime / 1000 / 60 / 60 ) % 24;
        _nDay = nTotalTime / 1000 / 60 / 60 / 24;

        
    }

    /// <summary>
    /// Parts are stored as given, not normalized. For example, 90 seconds gives a total of 90000
    /// while Second stays 90 and Minute stays 0, until CalcTotalToEach(TotalTime) is run.
    /// </summary>
    public void CalcEachToTotal(long nMillisecond, long nSecond, long  nMinute, long  nHour, long  nDay)
    {
        _nTotalTime = nDay * 24 * 60 * 60 * 1000 + nHour * 60 * 60 * 1000 + nMinute * 60 * 1000 + nSecond * 1000 + nMillisecond;

        _nMillisecond = nMillisecond;
        _nSecond = nSecond;
        _nMinute = nMinute;
        _nHour = nHour;
        _nDay = nDay;
    }

    /// <summary>
    /// The format chooses a template key and whether days are folded into hours or minutes.
    /// Milliseconds appear in no format, and an unlisted format returns an empty string.
    /// </summary>
    public string TimeToString( TimesFormatType format)
    {
        LocalizationMgr localizationMgr = ISingleton<LocalizationMgr>.Instance();
        string sTime = string.Empty;
        switch (format)
        {
            case TimesFormatType.kChinese:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_Chinese"),  _nDay, _nHour, _nMinute, _nSecond);
                }
                break;
            case TimesFormatType.kChineseAddZero:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_Chinese"),  AddZero(_nDay), AddZero(_nHour), AddZero(_nMinute), AddZero(_nSecond));
                }
                break;
            case TimesFormatType.kChineseNoDay:
                {
                    // Days are folded into hours, so 1 day 1 hour is shown as 25 hours.
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_ChineseNoDay"),  _nDay * 24 + _nHour, _nMinute, _nSecond);
                }
                break;
            case TimesFormatType.kChineseNoDayAddZero:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_ChineseNoDay"),  AddZero(_nDay*24 + _nHour), AddZero(_nMinute), AddZero(_nSecond));
                }
                break;
            case TimesFormatType.kColon:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_Colon"), _nDay, _nHour, _nMinute, _nSecond);
                }
                break;
            case TimesFormatType.kColonAddZero:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_Colon"), AddZero(_nDay), AddZero(_nHour), AddZero(_nMinute), AddZero(_nSecond));
                }
                break;
            case TimesFormatType.kColonNoDay:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_Colon_NoDay"), _nDay*24+_nHour, _nMinute, _nSecond);
                }
                break;
            case TimesFormatType.kColonNoDayAddZero:
                {
                    sTime = string.Format(localizationMgr.GetString("TimesMgr_TimeToString_Colon_NoDay"), AddZero(_nDay*24+_nHour), AddZero(_nMinute), AddZero(_nSecond));
                }
                break;
            case TimesFormatType.kColonNoHour:
                {
                    // Days and hours are folded into minutes, so 1 day 1 hour 1 minute shows 1501.
                    // The values go to a GetString overload instead of string.Format.
                    sTime = localizationMgr.GetString("TimesMgr_TimeToString_Colon_NoHour", _nDay * 24 * 60 + _nHour * 60 + _nMinute, _nSecond);
                }
                break;
            case TimesFormatType.kColonNoHourAddZero:
                {
                    sTime = localizationMgr.GetString("TimesMgr_TimeToString_Colon_NoHour", AddZero(_nDay * 24 * 60 + _nHour * 60 + _nMinute), AddZero(_nSecond));
                }
                break;
            default:
                break;
        }

        return sTime;
    }

    /// <summary>
    /// Pads only 0 through 9, so 7 becomes "07" while 12 and -3 are returned unchanged.
    /// </summary>
    string AddZero(long nTime)
    {
        if (nTime >= 0 && nTime < 10)
        {
            return "0" + nTime;
        }

        return nTime.ToString();
    }
}
