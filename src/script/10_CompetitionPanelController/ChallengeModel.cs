/*
 * A MonoBehaviour whose Start and Update callbacks are empty.
 */
using UnityEngine;

public class ChallengeModel : MonoBehaviour {

    void Start()
    {

    }

    void Update()
    {

    }


}
