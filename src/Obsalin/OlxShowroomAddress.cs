// A seller's showroom address, as the site sends it.
namespace Obsalin;

public class OlxShowroomAddress
{
}
