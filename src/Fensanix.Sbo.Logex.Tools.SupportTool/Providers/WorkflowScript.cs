using System;
using System.Collections.Generic;
using System.Linq;

// usings must use only tabs
namespace Fensanix.Sbo.Logex.Tools.SupportTool.Providers
{
    using Fensanix.Foundation.Collections;

    // WfDetails: contains the workflow contents in a structured form
    public class WfDetails
    {
	    public String Name;
	    public String Type;
	    public String LastModTimeStamp;
	    // true if the WF is a standard one
	    public Boolean IsStandard;
	    // true if the WF was modified after the install
	    public Boolean IsModified;
	    // true if the WF is old standard
	    public Boolean IsObsolete;
	    // true if the WF is used in the devices or as a sub-flow
	    public Boolean Used;

	    // true if it calls a sub-flow
	    public Boolean CalledSubWf;
	    // true if it calls a hook flow
	    public Boolean CalledHookWf;

	    // called mobile configurations
	    public SortedList<String, String> Devices;

	    // called sub- and hook flows
	    public SortedSet<String> CalledSubFlows;

	    // v1_3
	    public SortedList<String, Binder> Parameters;
	    /// <summary>
	    /// Like CalledSubFlows and Parameters, this stays null until the scan finds a first entry,
	    /// so readers must check for null.
	    /// </summary>
	    public SortedSet<String> Screens;

	    //-----------------------------------------------------
	    public WfDetails( String wfName, String wfType, Boolean isStandard, Boolean isModified, String timestamp, String src )
	    {
		    Name = wfName;
		    Type = wfType;
		    IsStandard = isStandard;
		    IsModified = isModified;
		    // Only non-standard flows can be obsolete; for standard ones the name test is never
		    // made.
		    IsObsolete = !isStandard && CheckForOldWorkflow( wfName );
		    LastModTimeStamp = timestamp;
		    ProcessSource( src );
	    }

	    //-----------------------------------------------------
	    private Boolean CheckForOldWorkflow( String wfName )
	    {
		    // Example: QcCheckScript and QualityStatusFlow match, while QualityStatusScript is the
		    // one exempt name.
		    return (wfName.StartsWith( "Qc" ) ||
				    wfName.StartsWith( "Quality" )) && wfName != "QualityStatusScript";
	    }

	    //-----------------------------------------------------
	    private void ProcessSource( String src )
	    {
		    // separate script version processing
		    if (!String.IsNullOrEmpty( src ))
		    {
				// break the script text into lines
				var rlines = src.Split( new[] { '\n', '\r' }, 400 );
				Boolean commentBlock = false;

				// process line by line
				var unfinished = true;
				// A split limited to 400 pieces leaves everything after the 399th separator,
				// newlines included, in the last piece; the loop re-splits that piece until no
				// piece still holds a '\n'.
				while (unfinished)
			    {
				    unfinished = false;
				    var nline = String.Empty;

				    foreach (var line in rlines)
				    {
					// multiline comment processing
					if (line.Contains( '\n' ))
					{
						// The remainder is not parsed as a line; the current pass stops here and
						// the remainder is split again after the foreach.
						nline = line;
						unfinished = true;
						break;
					}

					// && binds tighter than ||, so while a block is open every line is scanned
					// whatever it contains.
					if (line.Contains( '/' ) &&
						line.Contains( '*' ) &&
						!line.Trim().StartsWith( "//" ) || commentBlock)
					{
						// Pairs are scanned left to right, skipping the second character of each
						// marker; commentBlock ends in the state of the line's last marker, so a
						// line that opens a block is skipped below while a line that closes one is
						// still parsed.
						for (Int32 chr = 0; chr < line.Length - 1; chr++)
						{
							if (line[chr] == '/')
							{
								if (line[chr + 1] == '*')
								{
									commentBlock = true;
									chr++;
								}
							}
							else if (line[chr] == '*' && line[chr + 1] == '/')
							{
								commentBlock = false;
								chr++;
							}
						}
					}

					// ignore comment lines
					if (!commentBlock &&
						!line.Trim().StartsWith( "//" ))
					{
					    var tline = line.Trim();
					    if (tline.Contains( "Create" ))
					    {
						    // Quotes split the line into outside text at even indexes and literal
						    // contents at odd ones. Example: Flow.Create("PickFlow", x); gives
						    // [Flow.Create(, PickFlow, , x);], and PickFlow is kept because the
						    // piece before it ends with Create( once spaces are removed.
						    var strParts = tline.Split( '"' );
						    if (strParts.Length > 2)
						    {
							    for (Int32 ixp = 0; ixp < strParts.Length; ixp += 2)
							    {
								    if (strParts[ixp].Replace( " ", String.Empty ).EndsWith( "Create(" ) &&
									    ixp + 1 < strParts.Length)
								    {
									    if (CalledSubFlows == null)
										    CalledSubFlows = new SortedSet<string>();

									    if (!CalledSubFlows.Contains( strParts[ixp + 1] ))
										    CalledSubFlows.Add( strParts[ixp + 1] );
								    }
							    }
						    }
					    }
					    else if (tline.StartsWith( "public" ) &&
							     tline.Contains( "Read" ) &&
							     tline.Contains( "Binder" ))
					    {
						    // Example: public ReadWriteBinder<int> Qty; gives public,
						    // ReadWriteBinder, int, Qty and an empty piece. The loop keeps the
						    // last non-empty token as the name (Qty) and the one before it as the
						    // type (int). A token starting with ReadWrite marks the parameter
						    // read-write.
						    var strParts = tline.Split( new[] { ' ', '\t', '<', '>', ';' } );
						    if (strParts.Length >= 4)
						    {
							    Boolean rwSet = false;
							    var type = strParts[0];
							    var buff = String.Empty;

							    for (Int32 ixp = 1; ixp < strParts.Length; ixp++)
							    {
								    if (!String.IsNullOrEmpty( strParts[ixp] ))
								    {
									    if (strParts[ixp].StartsWith( "ReadWrite" ))
										    rwSet = true;
									    else if (!String.IsNullOrEmpty( buff ))
										    type = buff;
									    buff = strParts[ixp];
								    }
							    }

							    if (Parameters == null)
								    Parameters = new SortedList<string, Binder>();

							    if (!Parameters.ContainsKey( buff ))
								    Parameters.Add( buff, new Binder { ReadWrite = rwSet, Type = type } );
						    }
					    }
					    else if (tline.Contains( "typeof" ) &&
							     tline.Contains( "Screen" ))
					    {
						    // With blanks removed and the text cut at brackets, index 1 must be
						    // exactly typeof. Example: Show(typeof(Ui.IPickScreen)); gives Show,
						    // typeof, Ui.IPickScreen, so the last dotted part IPickScreen is
						    // taken.
						    var strParts = tline.Replace( " ", "" ).Replace( "\t", "" ).Split( new[] { '(', ')' } );
						    if (strParts.Length >= 3 &&
							    strParts[1] == "typeof")
						    {
							    var dtp = strParts[2].Split( '.' );
							    var type = dtp[dtp.Length - 1];
							    if (type.StartsWith( "I" ))
							    {
								    // v1_3: delete start char 'I'
								    type = type.Substring( 1 );
								    if (Screens == null)
									    Screens = new SortedSet<string>();

								    if (!Screens.Contains( type ))
									    Screens.Add( type );
							    }
						    }
					    }
					}
				    }
			    	if (unfinished)
					    rlines = nline.Split( new[] { '\n', '\r' }, 400 );
			    }
		    }
	    }
    }

    // Parameters
    public class Binder
    {
	    public Boolean ReadWrite;
	    public String Type;

	    //-----------------------------------------------------
	    public override string ToString()
	    {
		    // Example: ReadWrite false and Type int give Read-Only <int>, used as the parameter
		    // label in the workflow tree.
		    return ReadWrite ? "Read-Write <" + Type + ">" : "Read-Only <" + Type + ">";
	    }
    }
}
