/*
 * At Start, calls Created on each listed behaviour that implements ICreated, in list order, and
 * skips the others.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreatedInvoke : MonoBehaviour
{
    public List<MonoBehaviour> createds;

    private void Start ()
    {
        foreach ( MonoBehaviour monoB in createds )
        {
            if ( monoB is ICreated )
            {
                ( ( ICreated ) monoB ).Created();
            }
        }
    }
}
