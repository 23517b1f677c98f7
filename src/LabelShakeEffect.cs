/*
 * Declares a behaviour whose Start and Update are empty, so it does nothing per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class LabelShakeEffect : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

    }


}
