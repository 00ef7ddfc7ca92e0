/*
 * Toggles a checkmark object's visibility on each click and saves the new state as "yes" or "no"
 * in PlayerPrefs under "remember_password" or "auto_login".
 */
using UnityEngine;

public class SetButtonClick : MonoBehaviour {

	public GameObject m_checkMark;

    void OnClick()
    {
		// The checkmark's current active state decides the direction, so visibility and the saved
		// preference flip together.
		if (m_checkMark.activeSelf)
        {
			m_checkMark.SetActive(false);
			// A checkmark with any other name is only shown or hidden, and no preference is
			// written.
			if(m_checkMark.name == "remember"){
                PlayerPrefs.SetString("remember_password","no");
			}

            if (m_checkMark.name == "autoLogin")
            {
                PlayerPrefs.SetString("auto_login", "no");
            }
        }
        else
        {
			m_checkMark.SetActive(true);
            if (m_checkMark.name == "remember")
            {
                PlayerPrefs.SetString("remember_password", "yes");
            }
            if (m_checkMark.name == "autoLogin")
            {
                PlayerPrefs.SetString("auto_login", "yes");
            }
        }
    }


}
