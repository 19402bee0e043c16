using UnityEngine;

public class PlayerPrefsX
{
    public static void SetBool(string key, bool state)
    {
        //Save the boolean depending on the conditions.
        PlayerPrefs.SetInt(key, state ? 1 : 0);
    }

    public static bool GetBool(string key)
    {
        //Load the boolean depending on the conditions.
        int result = PlayerPrefs.GetInt(key);
        if (result == 1)
        {
            return true;
        }
        return false;
    }
}
