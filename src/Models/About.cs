/*
 * A row of the about table, whose title the home page shows.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class About
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
    }
}
