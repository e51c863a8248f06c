<%@ Application Codebehind="Global.asax.cs" Inherits="WeeklyPollDemoWebApps.Global" Language="C#" %>
