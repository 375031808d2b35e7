/*
 * Sets every listed object active or inactive, as setToState says, each time this component is
 * enabled and once more at Start.
 */
using UnityEngine;

public class SetObjectStateOnEnabled : MonoBehaviour
{
    public GameObject[] objects;
    public bool setToState;

    void Start()
    {
        OnEnable();
    }

    void OnEnable()
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(setToState);
        }
    }
}
