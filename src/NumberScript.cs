/*
 * Unity calls Start once before the first frame and Update once per frame while enabled.
 */
using UnityEngine;

public class NumberScript : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
