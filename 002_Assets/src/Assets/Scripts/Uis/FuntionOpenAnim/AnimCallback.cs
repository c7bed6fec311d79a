/// <summary>What runs when a function-open animation ends.</summary>
public delegate void AnimCallback();
