/*
 * Id and name pair for a level, with no other fields or behaviour.
 */
namespace EADWebTeacherFacilitationSystem.Models
{
    public class Level
    {
        public int LevelID { get; set; }
        public string LevelName { get; set; }
    }
}
