<%@ Application Inherits="CandidateSchedulingApp.Global" %>
