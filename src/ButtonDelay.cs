using UnityEngine;

/// <summary>
/// Put on a button's object: the button takes no taps for delayNum seconds from its first frame,
/// then it takes them again and this component goes.
/// </summary>
public class ButtonDelay : MonoBehaviour
{
    public float delayNum;
    private float endTime;

    public void Start()
    {
        endTime = Time.time + delayNum;
        GetComponent<Button>().isEnabled = false;
    }

    public void Update()
    {
        if (Time.time >= endTime)
        {
            GetComponent<Button>().isEnabled = true;
            Destroy(this);
        }
    }
}
