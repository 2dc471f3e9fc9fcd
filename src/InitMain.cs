/*
 * On Start, creates and initializes the GameManager singleton, then turns both sound effects and
 * music on.
 */
using UnityEngine;

public class InitMain : MonoBehaviour
{
    private void Start()
    {
        //Create game manager
        GameManager gameManager = Singleton<GameManager>.Instance;
        gameManager.Init();
        Singleton<VarManager>.Instance.SetVar<bool>("SFX_ON", true);
        Singleton<VarManager>.Instance.SetVar<bool>("MUSIC_ON", true);
    }
}
