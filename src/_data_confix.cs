/*
 * Static tuning numbers shared by gameplay classes without an instance. Of those shown in use,
 * _mydear reads con_timeMydearJumprturn.
 */
using UnityEngine;

public class _data_confix : MonoBehaviour {

    public static int con_CountStateStart = 40;
    public static int con_CountState_Ins = 20;
    public static int con_MaxUpgrade = 10;
    public static int con_Block_Type = 30;
    public static int con_Block_Lost_Lv1 = 65;
    public static int con_Block_Lost_Lv2 = 45;
    public static int con_change_ = 14;
    public static int con_change_coin = 45;//เพิ่้มเหรียญ
    public static int con_change_boom = 35;
    /// <summary>
    /// Seconds _mydear waits between jump attempts.
    /// </summary>
    public static float con_timeMydearJumprturn = 0.8f;
    public static float con_timeMydearJumprSpeed = 0.5f;
    public static int con_CountActiveMydearGen = 15;
    public static int con_ChangePerGenMyDear = 15;
    public static int con_pointMydear = 20;
    public static int con_pointEndWave = 30;
}
