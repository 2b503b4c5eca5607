/*
 * A numbered name/value pair; Number, Name and Value are independent and may each be left unset.
 */
namespace A_OrderTool.Shared.Models;

public class PostParameter
{
    public int Number { get; set; }
    public string? Name { get; set; }
    public string? Value { get; set; }
}
