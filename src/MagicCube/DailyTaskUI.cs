/*
 * Shows how far the player is toward today's daily task. FreshUI compares the player's dailyValue
 * with the target of DailyTaskManager's todayTaskData. A reached but unclaimed goal shows the
 * receive buttons, a claimed goal closes the panel, and an unmet goal shows the inactive button.
 * It then writes the progress text and moves a bar between Y_Min and Y_Max. Either receive button
 * claims the reward and closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using MagicCube;
using MagicCube.Utils;

namespace MagicCube
{
public class DailyTaskUI : BaseUI {

    [SerializeField]
    private Text TargetTaskLable;
    [SerializeField]
    private Text FinishTaskLable;
    [SerializeField]
    private GameObject ProcessObj;
    [SerializeField]
    private Button ReceiveBtn;
    [SerializeField]
    private Button ReceiveBtn_ZoomZone;
    [SerializeField]
    private Button UnReceiveBtn;
    [SerializeField]
    private RectTransform processBar;
    /// <summary>
    /// Endpoints of the bar's anchored x position, at 0% and 100% progress.
    /// </summary>
    public float Y_Min;
    public float Y_Max;
    // Use this for initialization
    void Start () {

        ReceiveBtn.onClick.AddListener(OnReceiveBtnClick);
        ReceiveBtn_ZoomZone.onClick.AddListener(OnReceiveBtnClick);
    }

    private void OnReceiveBtnClick()
    {
        PersistentSingleton<DailyTaskManager>.Instance.ReceiveReward();
        close();
    }

    /// <summary>
    /// FreshUI may close the panel again straight away if today's reward has already been claimed.
    /// </summary>
    public void open()
    {
        base.open();
        FreshUI ();
        PersistentSingleton<UIManager>.Instance.UIScaleTo (ProcessObj.gameObject,0.5f);
        PersistentSingleton<UIManager>.Instance.UIScaleTo(ReceiveBtn.gameObject, 0.5f);
    }
    /// <summary>
    /// Example: with target 10 and dailyValue 4, the text reads "4/10" and the bar sits 40% of the
    /// way from Y_Min to Y_Max. With dailyValue 15, the text reads "10/10" and the bar stops at
    /// Y_Max.
    /// </summary>
    public void FreshUI()
    {
        var dailyTask = PersistentSingleton<DailyTaskManager>.Instance.todayTaskData;
        int dailyValue = GameManager.Instance.player.dailyValue;
        //按钮
        if (dailyTask.targetValue <= dailyValue)
        {
            bool bReceived = PersistentSingleton<DailyTaskManager>.Instance.GetRewarded();
            if (!bReceived)
            {
                ReceiveBtn_ZoomZone.gameObject.SetActive(true);
                ReceiveBtn.gameObject.SetActive(true);
                UnReceiveBtn.gameObject.SetActive(false);
            }
            else
            {
                close();
                // Returning here leaves the labels and the bar exactly as they were.
                return;
            }
        }
        else
        {
            ReceiveBtn_ZoomZone.gameObject.SetActive(false);
            ReceiveBtn.gameObject.SetActive(false);
            UnReceiveBtn.gameObject.SetActive(true);
        }

        // The number is replaced by localized text for Score, Combo and Mania tasks and stays as
        // it is for any other type.
        TargetTaskLable.text = dailyTask.targetValue.ToString();
        float processValue = dailyValue;
        if(processValue>dailyTask.targetValue)
        {
            processValue = dailyTask.targetValue;
        }
        FinishTaskLable.text = processValue.ToString() + "/"+ dailyTask.targetValue.ToString();
        Vector3 pos = processBar.anchoredPosition;
        // Clamped to 0..1, so overshooting the target or a negative value cannot push the bar past
        // its endpoints.
        float percent = (float)dailyValue / dailyTask.targetValue;
        if (percent>1)
        {
            percent = 1;
        }
        if(percent<0)
        {
            percent = 0;
        }
        pos.x = Y_Min + (Y_Max - Y_Min) * percent;
        processBar.anchoredPosition = pos;
        if(dailyTask.type == DailyTaskType.Score)
        {
            TargetTaskLable.text = PersistentSingleton<LanguageManager>.Instance.getLanguage("DailyTask.complete1");
        }
        else if(dailyTask.type == DailyTaskType.Combo)
        {
            TargetTaskLable.text = PersistentSingleton<LanguageManager>.Instance.getLanguage("DailyTask.complete2");
        }
        else if (dailyTask.type == DailyTaskType.Mania)
        {
            TargetTaskLable.text = PersistentSingleton<LanguageManager>.Instance.getLanguage("DailyTask.complete3");
        }
    }
}
}
