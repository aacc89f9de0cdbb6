-- Schema of the TFSDataBase (PostgreSQL), as the context TFSDataBaseEntities maps it, and the first ADMIN user
-- (admin / admin; passwords are stored as Models/PasswordHash makes them).
CREATE TABLE "user" (id serial PRIMARY KEY, nameid text, password text, designation text, state text,
    emailid text, phoneno text, address text);
CREATE TABLE class (classid serial PRIMARY KEY, classname text, teacherid int NOT NULL, status text);
CREATE TABLE studentclass (id serial PRIMARY KEY, classid int NOT NULL, studentid int NOT NULL, status text);
CREATE TABLE announcement (announcementid serial PRIMARY KEY, announcemnet text, teacherid int NOT NULL,
    date timestamp, classid int NOT NULL);
CREATE TABLE teacherassignment (asignmentid serial PRIMARY KEY, assignmnetname text, assignmnetnote text,
    classid int NOT NULL, teacherattachmnet text, announceddate timestamp, duedate timestamp);
CREATE TABLE studentassignmnet (id serial PRIMARY KEY, asignmnetid int NOT NULL, studentid int NOT NULL,
    studentattachment text, status text, submitteddate timestamp);
CREATE TABLE quiz (questionid serial PRIMARY KEY, quizid int NOT NULL, classid int NOT NULL, question text,
    option1 text, option2 text, option3 text, option4 text, correctoption text);
CREATE TABLE quizstudent (id serial PRIMARY KEY, quizid int NOT NULL, studentid int NOT NULL, studentmarks int);
CREATE TABLE news (newsid serial PRIMARY KEY, newstitle text, newsdescription text, newsdate timestamp);
CREATE TABLE about (id serial PRIMARY KEY, title text, description text);
CREATE TABLE course (courseid serial PRIMARY KEY, coursetitle text, coursedescription text, courseinstructor text,
    classtimings text, courseduration text, coursefee text);
CREATE TABLE eventofinstitute (eventid serial PRIMARY KEY, eventtitle text, eventdescription text,
    eventdate timestamp, eventlocation text);
CREATE TABLE faculty (facultyid serial PRIMARY KEY, facultydesignation text, facultydescription text,
    facebookid text, googleplusid text, twitterid text, instagramid text, facultyname text);
CREATE TABLE feedback (feedbackid serial PRIMARY KEY, personname text, personemail text, feedbacksubject text,
    comment text);
CREATE TABLE teacher (teacherid int PRIMARY KEY, teachername text, fathername text, currentaddressuser text,
    cnic text, dob timestamp, joiningdate timestamp, status boolean, email text, permanentaddressuser text);
CREATE TABLE student (studentid int PRIMARY KEY, studentname text, fathername text, currentaddressuser text,
    cnic text, dob timestamp, admissiondate timestamp, status boolean, email text, permanentaddressuser text);
CREATE TABLE clerk (clerkid int PRIMARY KEY, clerkname text, fathername text, currentaddressclerk text,
    cnic text, dob timestamp, joiningdate timestamp, status boolean, email text, permanentaddressuser text);
CREATE TABLE employee (employeeid int PRIMARY KEY, employeename text, fathername text,
    currentaddressemployee text, cnic text, dob timestamp, joiningdate timestamp, status boolean, email text,
    permanentaddressemployee text);
CREATE TABLE userqualification (degreeid serial PRIMARY KEY, userid int, degreename text, degreeinstitutename text,
    degreeyear text, degreegrade text, degreerollno text, degreepercentage text);
CREATE TABLE level (levelid serial PRIMARY KEY, levelname text);
CREATE TABLE section (sectionid serial PRIMARY KEY, sectionname text);
CREATE TABLE subjectn (subjectid serial PRIMARY KEY, subjectname text);
CREATE TABLE subject (subjectid text NOT NULL, subjectname text, subjectlevel text NOT NULL,
    PRIMARY KEY (subjectid, subjectlevel));
CREATE TABLE subjectsection (subjectsectionid serial PRIMARY KEY, subjectid text, sectionid text,
    sessionyear text, status boolean);
CREATE TABLE subjectsectionteacher (subjectsectionteacherid serial PRIMARY KEY, subjectsectionid int,
    teacherid text, subjectstartdate timestamp, subjectenddate timestamp, subjectstatus boolean);
CREATE TABLE studentsubjectsection (studentsubjectsectionid serial PRIMARY KEY, studentid int,
    subjectsectionid int, status boolean);
CREATE TABLE studentattendance (studentattendenceid serial PRIMARY KEY, studentsubjectsectionid int,
    lecturedatetime timestamp, attendance text);
CREATE TABLE teacherattendance (teacherattendanceid serial PRIMARY KEY, subjectteachersectionid int,
    lecturedatetime timestamp, attendance text);

INSERT INTO "user" (nameid, password, designation, state) VALUES ('admin',
    '10000.BEbqpjhoPq8TSbFPn88ZIw==.Lq9mIEX2ZGKIsMUrFxNNLeNWPRwPP9EiT7UFnnBUlJU=', 'ADMIN', 'ACTIVE');
