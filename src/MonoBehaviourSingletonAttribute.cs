using System;

[AttributeUsage(AttributeTargets.Class)]
public class MonoBehaviourSingletonAttribute : Attribute
{
    /// <summary>
    /// Only an active instance counts.
    /// </summary>
    public bool OnlyActive { get; set; }
}
