/*
 * Empty PlayerPVEController subclass with no fields, methods or overrides.
 */
using UnityEngine;

public class HulkPVEController : PlayerPVEController
{

}
