/*
 * Drives the public website and its editor through one session that never signs in. `Crud` carries
 * each kind of content through add, list, edit, save and delete, posting one set of field names to
 * the add form and another to the save form. After each step it checks that the public pages show
 * the current name, or no longer show it. About and Contact share rows of the about table: that
 * test inserts its row through SQL and removes it again at the end. Unknown news and event ids
 * must render the 404 page.
 */
using System.Linq;
using Xunit;

namespace TFS.Tests
{
    // Public website and website editor: each kind of content through its add form, list, edit form and delete.
    public class WebsiteTests
    {
        // Adds a row of `kind` (shown as `name`), finds it in the editor's `list`, opens its edit form (which must carry
        // the key and show `stored`), saves `edit` (which renames it name + "e"), and deletes it; the `pages` ({id} is
        // the row's id) show it after the add and the edit and no longer after the delete.
        static void Crud(string kind, string list, (string, string)[] add, string name, string stored, string key,
            string[] pages, params (string, string)[] edit)
        {
            // No SignIn call precedes these editor requests.
            var site = new Site();
            site.Post("EditWebsite/AddNew" + kind, add);
            // Takes the id of the first hidden "id" input after the name in the editor list;
            // [\s\S]*? crosses lines lazily. For example, "Course-1 … name=\"id\" value=\"42\""
            // yields "42".
            string id = Site.Match(site.Get("EditWebsite/" + list), name + "[\\s\\S]*?name=\"id\" value=\"(\\d+)\"");
            // "" is the home page, and "{id}" becomes the row's id in single-item pages such as
            // Website/CourseSingle/42.
            string[] urls = pages.Select(p => p.Replace("{id}", id)).ToArray();
            foreach (var url in urls)
            {
                Assert.Contains(name, site.Get(url));
            }
            // The edit form must carry the id under the kind's own key, such as CourseId, and show
            // a stored value, such as "3 months", to prove it was filled from the row.
            string form = site.Post("EditWebsite/Edit" + kind, ("id", id));
            Assert.Contains("name=\"" + key + "\" value=\"" + id + "\"", form);
            Assert.Contains(stored, form);
            // The key and id go last in the save form; the response must show the new name + "e".
            Assert.Contains(name + "e", site.Post("EditWebsite/SaveEdit" + kind, edit.Append((key, id)).ToArray()));
            foreach (var url in urls)
            {
                Assert.Contains(name + "e", site.Get(url));
            }
            // Because name + "e" contains `name`, this one check proves that both the old and the
            // renamed text are gone.
            Assert.DoesNotContain(name, site.Post("EditWebsite/Delete" + kind, ("id", id)));
            foreach (var url in urls)
            {
                Assert.DoesNotContain(name, site.Get(url));
            }
        }

        [Fact]
        public void Course()
        {
            string n = Site.Unique("Course");
            // The add form uses lower-case field names, while the save form uses the
            // Course-prefixed names.
            Crud("Course", "Course", new[] { ("title", n), ("description", "d"), ("instructor", "Ali"), ("timings", "9am"),
                ("duration", "3 months"), ("fee", "500") }, n, "3 months", "CourseId", new[] { "", "Website/Course", "Website/CourseSingle/{id}" },
                ("CourseTitle", n + "e"), ("CourseDescription", "d"), ("CourseInstructor", "Sara"), ("ClassTimings", "10am"),
                ("CourseDuration", "4 months"), ("CourseFee", "600"));
        }

        [Fact]
        public void Event()
        {
            string n = Site.Unique("Event");
            // An event must also show on the Blog and Course pages, not only on the events pages.
            Crud("Event", "Events", new[] { ("title", n), ("description", "d"), ("date", "2026-03-15"), ("location", "Hall") },
                n, "2026-03-15", "EventId", new[] { "", "Website/Events", "Website/Blog", "Website/Course", "Website/EventsSingle/{id}" },
                ("EventTitle", n + "e"), ("EventDescription", "d"), ("EventDate", "2026-04-20"), ("EventLocation", "Yard"));
        }

        [Fact]
        public void News()
        {
            string n = Site.Unique("News");
            // News must also show on the Events page as well as on the Blog pages.
            Crud("News", "News", new[] { ("title", n), ("description", "d"), ("date", "2026-05-01") },
                n, "2026-05-01", "NewsId", new[] { "", "Website/Blog", "Website/Events", "Website/BlogSingle/{id}" },
                ("NewsTitle", n + "e"), ("NewsDescription", "d"), ("NewsDate", "2026-05-02"));
        }

        [Fact]
        public void Faculty()
        {
            string n = Site.Unique("Faculty");
            Crud("Faculty", "Faculty", new[] { ("designation", "Professor"), ("name", n), ("description", "d"), ("facebook", "fb"),
                ("googleplus", "gp"), ("twitter", "tw"), ("instagram", "ig") }, n, "Professor", "FacultyId", new[] { "" },
                ("FacultyName", n + "e"), ("FacultyDesignation", "Dean"), ("FacultyDescription", "d"), ("FacebookID", "fb"),
                ("GooglePlusID", "gp"), ("TwitterID", "tw"), ("InstagramID", "ig"));
        }

        [Fact]
        public void FeedbackFromThePublicFormShowsOnTheHomePage()
        {
            string n = Site.Unique("Feedback");
            Crud("Feedback", "Feedback", new[] { ("name", n), ("email", "a@b.c"), ("subject", "Hello"), ("comment", "good") },
                n, "Hello", "FeedbackId", new[] { "" },
                ("PersonName", n + "e"), ("PersonEmail", "a@b.c"), ("FeedbackSubject", "Hi"), ("Comment", "fine"));
        }

        [Fact]
        public void AboutAndContactEditTheAboutRows()
        {
            string n = Site.Unique("About");
            // RETURNING id hands back the new row's key, which both editors use below.
            string id = Site.Scalar("INSERT INTO about (title, description) VALUES ($1, 'd') RETURNING id", n).ToString();
            var site = new Site();
            foreach (var kind in new[] { "About", "Contact" })
            {
                Assert.Contains("/EditWebsite/Edit" + kind + "/" + id + "\"", site.Get("EditWebsite/" + kind));
                Assert.Contains("value=\"" + id + "\"", site.Get("EditWebsite/Edit" + kind + "/" + id));
                // The Contact pass overwrites the title set by the About pass, so each pass checks
                // its own suffix on Website/Contact and on the home page.
                Assert.Contains(n + kind, site.Post("EditWebsite/SaveEdit" + kind, ("Id", id), ("Title", n + kind), ("Description", "d")));
                Assert.Contains(n + kind, site.Get("Website/Contact"));
                Assert.Contains(n + kind, site.Get(""));
            }
            // Removes the inserted row; the id is parsed back to an int for the query parameter.
            Site.Scalar("DELETE FROM about WHERE id = $1", int.Parse(id));
        }

        [Fact]
        public void UnknownNewsOrEventShowsTheError404Page()
        {
            var site = new Site();
            // 987654321 is used as an id that no row is expected to have.
            Assert.Contains("Page not found", site.Get("Website/BlogSingle/987654321"));
            Assert.Contains("Page not found", site.Get("Website/EventsSingle/987654321"));
            Assert.Contains("Page not found", site.Get("Website/Error404"));
        }
    }
}
