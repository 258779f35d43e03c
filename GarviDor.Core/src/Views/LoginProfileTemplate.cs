namespace GarviDor.Core.Views
{
    using System;
    
    [System.CodeDom.Compiler.GeneratedCode("RazorTemplatePreprocessor", "2.6.0.0")]
    public class LoginProfileTemplate : LoginProfileTemplateBase
    {
        public NewAccountProfileTemplate Model
        {
            get; set;
        }
        
        public override void Execute()
        {
            
WriteLiteral("<body");

WriteLiteral(" style=\"display:none\"");

WriteLiteral(">\u2028\t<form");

WriteLiteral(" id=\"myForm\"");

WriteLiteral(" method=\"POST\"");

WriteAttribute("action", " action=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Url, false)});

            
            #line default
            #line hidden

WriteLiteral(" >\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"Name\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Name, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"ZipCode\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.ZipCode, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"Address\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Address, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"Sex\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.Sex, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"BirthYear\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.BirthYear, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"BirthMonth\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.BirthMonth, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"BirthDay\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.BirthDay, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"text\"");

WriteLiteral(" name=\"MailAddress\"");

WriteAttribute("value", " value=\"", "\"", new System.Tuple<string, object, bool>[]{System.Tuple.Create<string, object, bool>("", (object)Model.MailAddress, false)});

            
            #line default
            #line hidden

WriteLiteral(">\u2028\t\t<input");

WriteLiteral(" type=\"submit\"");

WriteLiteral(" value=\"submit\"");

WriteLiteral(">\u2028\t</form>\u2028");

WriteLiteral("\t<script");

WriteLiteral(" type=\"text/javascript\"");

WriteLiteral(">document.getElementById(\"myForm\").submit();</script>\u2028</body>");

        }
    }
}
