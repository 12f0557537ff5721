using UnityEngine;


/// <summary>
/// Contains constants and statics. Used as a single point of location for various OGEngine customizations. 
/// This project centric class file contains constants and statics that are used by the engine, but are 
/// also project centric (implement one behavior or use case).
/// </summary>
public class OGKey : OGKeyTech
{
	public static readonly string Sku = "atobgame";
	public static readonly string AppShortNameOnDevice = "A to B";
	public static readonly string AppStoreTitle = "A to B"; // Store TITLE field, " | " delimiter, if any.
	public static readonly bool EnableTech = true;
	public static readonly bool EnableOGRateUs = true;
	public static readonly bool EnableOGCrossSell = true;
	public static readonly bool EnableOGAdMgrBanner = true;
	public static readonly bool EnableOGAdMgrRectangle = true;
	/// <summary>
	/// Fields left without an initializer start as false, so these features are off.
	/// </summary>
	public static readonly bool EnableOGFacebook; // Enable only if you have code that use it.
	public static readonly bool EnableOGAdMgrVideo; // Enable only if you have code that use it.
	public static readonly bool EnableOGIap; // Enable only if you have code that use it.
	public static readonly bool EnableGameLogs; // Assets/_Project/Game/Scripts/Core/GameLog.cs to log
	public static readonly bool EnableTechLogs = true; // Assets/_OGEngineTech/Scripts/OGLogTech.cs to log
	public static readonly string SystemFontResourcePath = "Font/SystemFont"; // Used by OGScene WriteNumberSystem
	public static readonly float SystemFontScaleMultipler = 1; // Used by OGScene WriteNumberSystem
	public static readonly string OGNativeShareMessage = "Try not to fat finger this game! #AtoBGame";
	public static readonly float PlayerSize = 1f;
	
	/// <summary>
	/// Left unassigned, so it holds the default value of SplashVersion.
	/// </summary>
	public static readonly SplashVersion SplashVersion;
}
