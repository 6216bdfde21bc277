// One ad found on a search page.
namespace Obsalin;

public class LeadTarget
{
	public string Id { get; set; }
	public string Title { get; set; }
	public string Url { get; set; }
	public int UserId { get; set; }
}
