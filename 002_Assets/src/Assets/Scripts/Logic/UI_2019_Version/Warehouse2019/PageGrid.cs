/// <summary>The warehouse's grid of item pages: lays its items out as a grid does when it is enabled.</summary>
public class PageGrid : UIGrid
{
}
