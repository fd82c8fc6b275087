<%@ WebHandler Language="C#" Class="UI.Tools.API" %>
