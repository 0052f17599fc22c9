/*
 * Base for slider widgets: ChangeValue sets the value, then calls the PostChangeValue hook that
 * subclasses may override.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour
{
    protected virtual void ChangeValue(float value)
    {
        GetComponent<Slider>().value = value;
        PostChangeValue();
    }

    protected virtual void PostChangeValue()
    {

    }
}
