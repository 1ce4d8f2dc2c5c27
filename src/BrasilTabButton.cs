/// <summary>
/// The tab of the Brasil packs, whose names start with its letter "0".
/// </summary>
public class BrasilTabButton : CompanyTabButton {
}
