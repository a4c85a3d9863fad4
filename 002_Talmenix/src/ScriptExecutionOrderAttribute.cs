using System;

/// <summary>
/// The script's execution order: lower runs first, Unity's default is 0.
/// </summary>
public class ScriptExecutionOrderAttribute : Attribute {
    public ScriptExecutionOrderAttribute(int order) {
        Order = order;
    }

    public int Order { get; private set; }
}
