/*
 * Component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class asteroid_spawn : MonoBehaviour {

    void Start()
    {
        

    }

    
    void Update()
    {
      
    }
}
