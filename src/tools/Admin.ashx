<%@ WebHandler Language="C#" Class="UI.Tools.Admin" %>
