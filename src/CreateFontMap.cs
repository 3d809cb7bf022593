/// <summary>
/// Declares only a constant path string for the font map asset.
/// </summary>
public class CreateFontMap
{
	
	private const string ASSET_NAME = "Localization/FontMap.asset";
	
}
