/*
 * Empty MonoBehaviour; its Set_Dialog does nothing, and the English strings are added by
 * LanguageScript.Set_Dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

using TMPro;

using DG.Tweening;

public class Language_English : MonoBehaviour
{
    public void Set_Dialog() { }
}
