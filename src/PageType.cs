/// <summary>
/// Ten page kinds; nine match names of OpenPage_ fields that Scenes sets.
/// </summary>
public enum PageType { StartPage, DeadPage, PausePage, RebornPage, RebornPage_Finish, ReviewPage, TechPage, ShopPage, MenuPage, Credit }
