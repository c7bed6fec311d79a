/// <summary>Whether an item belongs in a list (the recycle panel's tabs).</summary>
public delegate bool SelectRule(InterMsg.InterItem item);
