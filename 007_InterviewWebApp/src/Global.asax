<%@ Application Inherits="InterviewWebApp.Global" %>
