/*
 * Compile-time settings for debug mode, frame rate, version, naming, asset extension, resource
 * root and store pages; AppPrefix is AppName followed by an underscore.
 */
using UnityEngine;

public class AppConst
{
    /// <summary>
    /// Being const, code that branches on it is decided at compile time.
    /// </summary>
    public const bool DebugMode = true;                      //调试模式-用于内部测试

    public const int GameFrameRate = 30;                        //游戏帧频
    public const string Version = "1.0.2";                      //当前版本号
    public const string AppName = "Ghostpol";                 //应用程序名称
    public const string AppPrefix = AppName + "_";              //应用程序前缀
    public const string ExtName = ".unity3d";                   //素材扩展名
    public const string ResRootFolder = "Assets/Resources/";//资源根目录

    public const string StoreLink_Google = "market://details?id=com.valviria.game.ghostpol";
    public const string StoreLink_Apple = "itms-apps://itunes.apple.com/us/app/ghostpol/id0000000000?l=zh&ls=1&mt=88";

}
