/*
 * Segmented slider made of Image slots. SetMaxSliderValue destroys the parent objects of slots at
 * or past the new maximum, and SetSliderValue enables the first value slots and disables the rest.
 * Example with five slots: SetMaxSliderValue(3) removes slots 3 and 4, then SetSliderValue(2)
 * shows slots 0 and 1 and hides slot 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    public Image[] childObjects;

    public int MaxValue
    {
        get
        {
            // Counts array entries, including slots already destroyed, so it does not shrink after
            // SetMaxSliderValue.
            return childObjects.Length;
        }    
    }

    public bool isSretched;

    void Start()
    {
    }

    void Update()
    {

    }

    public void SetMaxSliderValue(int value)
    {
        if (value > MaxValue)
        { 
            Debug.LogError("New slider value is bigger than maxvalue");
            return;
        }
        
        
        for (int i = 0; i < childObjects.Length; i++)
        {
            if (i >= value && childObjects[i] != null)
            {
                Destroy(childObjects[i].transform.parent.gameObject);
            }
        }
    }

    public void SetSliderValue(int value)
    {
        if (value > MaxValue)
        {
            Debug.LogError("New slider value is bigger than maxvalue");
            return;
        }

        for (int i = 0; i < MaxValue; i++)
        {
            if (i < value && childObjects[i])
            {
                childObjects[i].enabled = true;
            }
            else
            { 
                // Skips slots destroyed by SetMaxSliderValue.
                if(childObjects[i])
                    childObjects[i].enabled = false;
            }
        }
    }
}
