/*
 * Holds the data that the student login endpoints return, filled by
 * StudnetService.CheckStudentLogin from the matched user row.
 */
using System;
using System.ServiceModel;

using System.ServiceModel.Web;
using System.Web.UI.HtmlControls;

public class StudentForService
{
    public string StudentName
    { get; set; }
    public string StudentUserName
    { get; set; }
    public string StudentPassword
    { get; set; }
    public string StudentSchool
    { get; set; }

}
