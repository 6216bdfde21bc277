// One seller kept as a lead.
namespace Obsalin;

public class Lead
{
	public int UserId { get; set; }
	public string Name { get; set; }
	public string Phone { get; set; }
	public string Title { get; set; }
	public string Url { get; set; }
}
