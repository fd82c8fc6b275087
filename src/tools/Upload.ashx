<%@ WebHandler Language="C#" Class="UI.tools.Upload" %>
