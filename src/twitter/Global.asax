<%@ Application Inherits="twitter.MvcApplication" Language="C#" %>
