/// <summary>What a page's icon tells the page list when it is clicked: the icon's label.</summary>
public interface PageClick
{
    void OnPageClick(UILabel label);
}
