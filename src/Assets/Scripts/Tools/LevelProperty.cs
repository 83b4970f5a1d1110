/*
 * Scene component that holds an ItemCreatModel as a public serialized field.
 */
using UnityEngine;

public class LevelProperty : MonoBehaviour 
{
    public ItemCreatModel icModel;
}
