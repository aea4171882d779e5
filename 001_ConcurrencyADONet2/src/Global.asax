<%@ Application Inherits="ConcurrencyADONet2.Global" %>
