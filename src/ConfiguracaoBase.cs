/*
 * Holds version settings and an anti-cheat check that compares the running app's bundle identifier
 * with configuracaoLua.gameBundle. CheatDetected deletes all PlayerPrefs and quits.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class ConfiguracaoBase : MonoBehaviour {

    public int version;
    public string gameVersion;
    public int coinRate;
    public ObscuredString bundleID;


	public string GetBundleID()
    {
        return Application.bundleIdentifier;
    }

    public bool AntiCheatBundleID()
    {
        return Application.bundleIdentifier == StaticComponents.instance.configuracaoLua.gameBundle;
            
    }

    public void CheatDetected()
    {
        print("Cheat detected");
        PlayerPrefs.DeleteAll();
        Application.Quit();
    }


}
