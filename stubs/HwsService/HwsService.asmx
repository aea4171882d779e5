<%@ WebService Language="C#" Class="HwsServiceStub.HwsService" %>
