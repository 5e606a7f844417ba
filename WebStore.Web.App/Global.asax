<%@ Application Inherits="WebStore.Web.App.MvcApplication" Language="C#" %>
