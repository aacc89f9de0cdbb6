/*
 * Writes StudentClass rows for a given student id. Each method opens its own entity context and
 * saves at once.
 */
using System;
using System.Linq;
using System.Web;

namespace EADWebTeacherFacilitationSystem.Models
{
    public class UserRepositry
    {
        public void OnSave(int id)
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();
            // Only StudentID is set, so the new row keeps ClassID at 0 and Status at null.
            StudentClass studentClass = new StudentClass();
            studentClass.StudentID = id;
            ent.StudentClasses.Add(studentClass);
            ent.SaveChanges();
        }
        public void OnUpdate(int id)
        {
            TFSDataBaseEntities ent = new TFSDataBaseEntities();

            // First throws when no row has this StudentID; with several matching rows, only the
            // first one returned is touched. Setting the state to Modified without changing any
            // property makes SaveChanges write the row's current values back.
            StudentClass studentClass = ent.StudentClasses.First(x => x.StudentID == id);
            ent.Entry(studentClass).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            ent.SaveChanges();
        }
    }
}
