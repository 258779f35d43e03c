namespace GarviDor.Core.Views
{
    [System.CodeDom.Compiler.GeneratedCode("RazorTemplatePreprocessor", "2.6.0.0")]
    public class CalendarGraph : CalendarGraphBase
    {
        public CalendarGraphData Model
        {
            get; set;
        }
        
        public override void Execute()
        {
            
WriteLiteral("<!DOCTYPE html>\n<html>\n<head>\n");

WriteLiteral("<meta");

WriteLiteral(" charset=\'utf-8\'");

WriteLiteral(" />\n");

WriteLiteral("<link");

WriteLiteral(" href=\'css/fullcalendar.css\'");

WriteLiteral(" rel=\'stylesheet\'");

WriteLiteral(" />\n");

WriteLiteral("<link");

WriteLiteral(" href=\'css/fullcalendar.print.css\'");

WriteLiteral(" rel=\'stylesheet\'");

WriteLiteral(" media=\'print\'");

WriteLiteral(" />\n");

WriteLiteral("<script");

WriteLiteral(" src=\'lib/moment.min.js\'");

WriteLiteral("></script>\n");

WriteLiteral("<script");

WriteLiteral(" src=\'lib/jquery.min.js\'");

WriteLiteral("></script>\n");

WriteLiteral("<script");

WriteLiteral(" src=\'js/fullcalendar.js\'");

WriteLiteral("></script>\n");

WriteLiteral("<script");

WriteLiteral(" src=\'js/lang-all.js\'");

WriteLiteral("></script>\n");

WriteLiteral(@"<script>

	$(document).ready(function() {
		
		$('#calendar').fullCalendar({
			header: {
				left: 'prev',
				center: 'title',
				right: 'next'
			},
			height: ");

            
            Write(Model.Height);

            
            WriteLiteral(@",
			businessHours: true,
			lang: 'ja',
			selectable: true,
			selectHelper: false,
			editable: false,
			eventLimit: true,
			select: function(start) {
			    location.href = ""Valsato_APP?date="" + start.format('YYYY/MM/DD');
			},
			events: ");

            
            WriteLiteral(Model.EventList);

            
            WriteLiteral(",\n\t\t\tdefaultDate: \'");

            
            Write(Model.DefaultDate);

            
            WriteLiteral(@"'
		});
		
	});

</script>
<style>

	body {
		
		padding: 0;
		font-family: ""Lucida Grande"",Helvetica,Arial,Verdana,sans-serif;
		font-size: 14px;
	}

	#calendar {
		max-width: 450px;
		margin: 0 auto;
	}

</style>
</head>
<body>

	<div");

WriteLiteral(" id=\'calendar\'");

WriteLiteral("></div>\n\n</body>\n</html>\n");

        }
    }
}
