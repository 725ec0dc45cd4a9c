/*
 * Component whose constructor, Start and Update are all empty.
 */
using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    public EnemyControl()
    {

    }


    private void Start()
    {


    }

    private void Update()
    {


    }
}
