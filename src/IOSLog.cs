/*
 * iOS log info provider that uses every BaseLog default unchanged.
 */
using UnityEngine;

public class IOSLog : BaseLog
{
}
