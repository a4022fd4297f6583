/*
 * Declares a two-value status enum, Successful or Fail.
 */
using UnityEngine;

public enum PayStatus
{
    Successful,
    Fail
}
