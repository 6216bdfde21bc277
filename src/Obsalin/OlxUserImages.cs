// A seller's image, as the site sends it.
namespace Obsalin;

public class OlxUserImages
{
}
