/*
 * Declares the same OnSave and OnUpdate signatures as UserRepositry, but both bodies are empty.
 */
using System.Web;

namespace EADWebTeacherFacilitationSystem.Models
{
    public class IUserRepositry
    {
        public void OnSave(int id)
        {
        }

        public void OnUpdate(int id)
        {
        }
    }
}
