/*
 * Counts of the four resources, which Clear sets back to zero in place.
 */
namespace TimeManagerEngine
{
    public class ResourcesAmount
    {
        public int food;
        public int wood;
        public int stone;
        public int gem;

        public void Clear()
        {
            food = 0;
            wood = 0;
            stone = 0;
            gem = 0;
        }
    }
}
