/*
 * Scene component that holds a LevelSCreateMdoel as a public serialized field.
 */
using UnityEngine;

public class LevelSituationProperty : MonoBehaviour 
{
    public LevelSCreateMdoel lscModel;
}
