/*
 * Derives from BaseEntity and declares empty Start and Update methods.
 */
using UnityEngine;

public class BasePlayer : BaseEntity
{
    void Start()
    {

    }

    void Update()
    {
    }
}
