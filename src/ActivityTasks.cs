/*
 * Keeps one shared instance of activity-day data. GetInstance creates it on the first call and
 * returns that same object on every later call.
 */
using System.Collections;
using UnityEngine;

public class ActivityTasks
{
    public int day;//活动第几天
    public string[] propicon;
    public string[] number;
    public bool yes_no;//是否领取
    public ArrayList SilpDays;

    private static ActivityTasks _instance = null;
    public static ActivityTasks GetInstance()
    {
        if(_instance == null)
        {
            _instance = new ActivityTasks();
        }
        return _instance;                                                                                                                    
    }
}
