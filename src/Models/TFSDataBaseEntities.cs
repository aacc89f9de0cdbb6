using System.Configuration;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;

namespace EADWebTeacherFacilitationSystem.Models
{
    // The database context: PostgreSQL (db/TFSDataBase.sql) through EF Core, with the EF6 behaviours the code relies on.
    public class TFSDataBaseEntities : DbContext
    {
        public DbSet<User> Users { get; set; }
        public DbSet<Class> Classes { get; set; }
        public DbSet<StudentClass> StudentClasses { get; set; }
        public DbSet<Announcement> Announcements { get; set; }
        public DbSet<teacherAssignment> teacherAssignments { get; set; }
        public DbSet<StudentAssignmnet> StudentAssignmnets { get; set; }
        public DbSet<Quiz> Quizs { get; set; }
        public DbSet<QuizStudent> QuizStudents { get; set; }
        public DbSet<News> News { get; set; }
        public DbSet<About> Abouts { get; set; }
        public DbSet<Course> Courses { get; set; }
        public DbSet<EventOfInstitute> EventOfInstitutes { get; set; }
        public DbSet<Faculty> Faculties { get; set; }
        public DbSet<Feedback> Feedbacks { get; set; }
        public DbSet<Teacher> Teachers { get; set; }
        public DbSet<Student> Students { get; set; }
        public DbSet<Clerk> Clerks { get; set; }
        public DbSet<Employee> Employees { get; set; }
        public DbSet<UserQualification> UserQualifications { get; set; }
        public DbSet<Level> Levels { get; set; }
        public DbSet<Section> Sections { get; set; }
        public DbSet<SubjectN> SubjectNs { get; set; }
        public DbSet<Subject> Subjects { get; set; }
        public DbSet<SubjectSection> SubjectSections { get; set; }
        public DbSet<SubjectSectionTeacher> SubjectSectionTeachers { get; set; }
        public DbSet<StudentSubjectSection> StudentSubjectSections { get; set; }
        public DbSet<StudentAttendance> StudentAttendances { get; set; }
        public DbSet<TeacherAttendance> TeacherAttendances { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            // the retrying strategy buffers results, so two queries can be read at once (SQL Server had MARS)
            optionsBuilder.UseNpgsql(ConfigurationManager.ConnectionStrings["TFSDataBaseEntities"].ConnectionString,
                o => o.EnableRetryOnFailure());
        }

        // EF6 tracked an added row by a temporary key, whatever id the code set (AdminController.putAttendence sets 21 or 31 on
        // every row): a saved row is let go, so the next one added with that id does not clash with the one the database numbered so
        public override int SaveChanges(bool acceptAllChangesOnSuccess)
        {
            var added = ChangeTracker.Entries().Where(x => x.State == EntityState.Added).ToList();
            int count = base.SaveChanges(acceptAllChangesOnSuccess);
            foreach (var entry in added)
            {
                entry.State = EntityState.Detached;
            }
            return count;
        }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<EventOfInstitute>().HasKey(x => x.EventId);
            modelBuilder.Entity<teacherAssignment>().HasKey(x => x.AsignmentID);
            modelBuilder.Entity<Quiz>().HasKey(x => x.questionID);
            modelBuilder.Entity<StudentAttendance>().HasKey(x => x.StudentAttendenceID);
            modelBuilder.Entity<SubjectN>().HasKey(x => x.SubjectID);
            modelBuilder.Entity<UserQualification>().HasKey(x => x.DegreeId);
            modelBuilder.Entity<Subject>().HasKey(x => new { x.SubjectId, x.SubjectLevel });

            // tables and columns in lower case; int keys are identity columns, whatever the code sets before Add,
            // but for a Teacher, Student, Clerk or Employee row, which takes the id of its user (AdminController.AddNewUser)
            var userIdKeys = new[] { typeof(Teacher), typeof(Student), typeof(Clerk), typeof(Employee) };
            foreach (var entity in modelBuilder.Model.GetEntityTypes())
            {
                entity.SetTableName(entity.ClrType.Name.ToLower());
                foreach (var property in entity.GetProperties())
                {
                    property.SetColumnName(property.Name.ToLower());
                }
                var key = entity.FindPrimaryKey().Properties;
                if (userIdKeys.Contains(entity.ClrType))
                {
                    key[0].ValueGenerated = ValueGenerated.Never;
                }
                else if (key.Count == 1 && key[0].ClrType == typeof(int))
                {
                    key[0].ValueGenerated = ValueGenerated.OnAdd;
                    key[0].SetBeforeSaveBehavior(PropertySaveBehavior.Ignore);
                }
            }
        }
    }
}
