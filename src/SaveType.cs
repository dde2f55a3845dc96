/// <summary>
/// Seven save keys, shop_token and six ending in _lv, valued 0 to 6.
/// </summary>
public enum SaveType { shop_token, shop_point_lv, shop_changeBlockbox_lv, shop_CountSuperJump_lv, shop_timeDef_lv, shop_timeNormalBox_lv, shop_timeMydear_lv }
