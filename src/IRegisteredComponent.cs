/*
 * Implementers return a Type from GetRegisteredComponentBaseClassType.
 */
using System;
using UnityEngine;

public interface IRegisteredComponent {
  Type GetRegisteredComponentBaseClassType ();
}
