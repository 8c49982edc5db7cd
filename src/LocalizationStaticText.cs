/*
 * Shows the translation of a UI Text's authored content, which serves as the key, and refreshes it
 * on each EventSetLang event.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizationStaticText : MonoBehaviour
{
    Text thisText;
    string key = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        thisText = GetComponent<Text>();
        // The key is saved before the text is overwritten, because later refreshes need the key
        // and not the translation.
        key = thisText.text;
        thisText.text = Localization.GetText(key);

        Events.instance.AddListener<EventSetLang>(UpdateLang);
    }

    private void OnDestroy()
    {
        Events.instance.RemoveListener<EventSetLang>(UpdateLang);
    }

    private void UpdateLang(EventSetLang res)
    {
        thisText.text = Localization.GetText(key);
    }
}
