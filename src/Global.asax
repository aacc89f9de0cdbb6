<%@ Application Codebehind="Global.asax.cs" Inherits="EADWebTeacherFacilitationSystem.MvcApplication" Language="C#" %>
