/*
 * Empty subclass; it inherits all behaviour from PlayerPVEController unchanged.
 */
using UnityEngine;

public class DefaultPVEController : PlayerPVEController
{
  
}
