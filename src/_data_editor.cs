/*
 * Keeps shop upgrade levels and the token balance in PlayerPrefs and turns the levels into
 * gameplay values held in static fields. LoadData seeds defaults through First on the first run;
 * otherwise it reads each level and applies a base plus a per-level step. SaveData adds a delta to
 * one stored value and reloads everything, so the statics follow the last save. getData returns a
 * derived value and getvalue a raw stored level.
 */
using UnityEngine;

public class _data_editor : MonoBehaviour {

    public static int ins_point;
    
    public static int ins_changeBlockbox;
    
    /// <summary>
    /// ins_CountSuperJump คือ จำนวน superjump
    /// </summary>
    public static int ins_CountSuperJump;
    
    public static float ins_timeDef;

    public static float ins_timeNormalBox;

    public static float ins_timeMydear;

    public static void LoadData()
    {
        // GetInt returns 0 for a missing key, so a missing flag means first run. First sets it to
        // 1 and calls LoadData again, which then takes the else branch.
        if (PlayerPrefs.GetInt("First") == 0)
        {
            First();
        }
        else
        {
            _data_character.token = PlayerPrefs.GetInt("shop_token");
            ins_point = 1 + PlayerPrefs.GetInt("shop_point_lv");
            // Example: shop_changeBlockbox_lv 3 gives 15 + 6 = 21; shop_timeDef_lv 2 gives 4.0 +
            // 1.0 = 5.
            ins_changeBlockbox = 15 + (2 * PlayerPrefs.GetInt("shop_changeBlockbox_lv"));
            ins_CountSuperJump = 6 + (1 * PlayerPrefs.GetInt("shop_CountSuperJump_lv"));
            ins_timeDef = 4.0f + (0.5f * PlayerPrefs.GetInt("shop_timeDef_lv"));
            ins_timeNormalBox = 0.5f + (0.15f * PlayerPrefs.GetInt("shop_timeNormalBox_lv"));
            ins_timeMydear = 8 + (1.0f * PlayerPrefs.GetInt("shop_timeMydear_lv"));
        }
    }

    public static float getData(SaveType st)
    {
        // Types without a branch below, such as shop_token, return 0.
        float value = 0;
        if (st == SaveType.shop_point_lv)
        {
            value = _data_editor.ins_point;
        }
        if (st == SaveType.shop_changeBlockbox_lv)
        {
            value = _data_editor.ins_changeBlockbox;
        }
        if (st == SaveType.shop_CountSuperJump_lv)
        {
            value = _data_editor.ins_CountSuperJump;
        }
        if (st == SaveType.shop_timeDef_lv)
        {
            value = _data_editor.ins_timeDef;
        }
        if (st == SaveType.shop_timeNormalBox_lv)
        {
            value = _data_editor.ins_timeNormalBox;
        }
        if (st == SaveType.shop_timeMydear_lv)
        {
            value = _data_editor.ins_timeMydear;
        }
        return value;
    }


    /// <summary>
    /// Saves the data.
    /// </summary>
    public static void SaveData(SaveType st, int addValue)
    {
        // The key is the enum member's name, so each SaveType name must equal its PlayerPrefs key.
        // Only the types listed below are written back.
        int value = PlayerPrefs.GetInt(st.ToString()) + addValue;
        if (st == SaveType.shop_token)
        {
            PlayerPrefs.SetInt("shop_token", value);
        }
        if (st == SaveType.shop_point_lv)
        {
            PlayerPrefs.SetInt("shop_point_lv", value);
        }
        if (st == SaveType.shop_changeBlockbox_lv)
        {
            PlayerPrefs.SetInt("shop_changeBlockbox_lv", value);
        }
        if (st == SaveType.shop_CountSuperJump_lv)
        {
            PlayerPrefs.SetInt("shop_CountSuperJump_lv", value);
        }
        if (st == SaveType.shop_timeDef_lv)
        {
            PlayerPrefs.SetInt("shop_timeDef_lv", value);
        }
        if (st == SaveType.shop_timeNormalBox_lv)
        {
            PlayerPrefs.SetInt("shop_timeNormalBox_lv", value);
        }
        if (st == SaveType.shop_timeMydear_lv)
        {
            PlayerPrefs.SetInt("shop_timeMydear_lv", value);
        }
        // Reloading keeps the static fields in step with what was just saved.
        LoadData();
    }


    /// <summary>
    /// A new player starts with 5 tokens and every shop level at 0.
    /// </summary>
    public static void First()
    {
        PlayerPrefs.SetInt("First", 1);
        PlayerPrefs.SetInt("shop_token", 5);
        PlayerPrefs.SetInt("shop_point_lv", 0);
        PlayerPrefs.SetInt("shop_changeBlockbox_lv", 0);
        PlayerPrefs.SetInt("shop_CountSuperJump_lv", 0);
        PlayerPrefs.SetInt("shop_timeDef_lv", 0);
        PlayerPrefs.SetInt("shop_timeNormalBox_lv", 0);
        PlayerPrefs.SetInt("shop_timeMydear_lv", 0);

        LoadData();
    }

    public static int getvalue(SaveType st)
    {
        return PlayerPrefs.GetInt(st.ToString());
    }
}
