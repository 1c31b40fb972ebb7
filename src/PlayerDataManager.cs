/*
 * Holds the player's newbie flag as a singleton for other scripts to read.
 */
using UnityEngine;

public class PlayerDataManager : MSingleton<PlayerDataManager>
{
    public bool isNewbie;//新手阶段
}
