/*
 * Attaches no behaviour: its Start and Update hooks are empty.
 */
using UnityEngine;

public class UIWisdfomTravel : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
