/*
 * Turns recorded object-model change events into lines of VBScript that replay the same edits. The
 * first Generate maps one event to a statement, chosen by the event type and by whether the source
 * is an array or a map. The second Generate walks every record in a transaction set and calls the
 * first for each event, using the record's path as the target expression. The shared
 * VBScriptContext.Counter goes up after each statement that declares a variable, so successive
 * objN and objsN names stay distinct within one script. XML and source text go into VBScript
 * string literals only after SanitizeXml has removed line breaks and changed double quotes to
 * single quotes.
 */
using System;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Reflection;

using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Serialization;
using ValroTro.Aom.Events;
using ValroTro.Aom.Generic;
using ValroTro.Aom.Transactions;

using Action = ValroTro.Aom.Events.Action;

namespace ValroTro.Aom.CodeGeneration
{
  public class VBScriptGenerator : ICodeGenerator
  {

    #region Constructors (1)

    // Public Constructors (1) 

    public VBScriptGenerator() {

    }

    #endregion Constructors

    #region Methods (2)

    // Public Methods (1) 

    public void Generate(IContext theContext, AomEventArgsBase theEvent, string rootObjectName, string path, out string Result) {
      // Cast with as, so a context of any other type becomes null and is reported by the guard
      // below as ArgumentNullException.
      VBScriptContext context = theContext as VBScriptContext;

      Result = "";
      StringBuilder strB = new StringBuilder();

      #region Guards
      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (theEvent == null) {
        throw new ArgumentNullException("theEvent");
      }
      #endregion Guards

      // In the templates that have no counter, slot {0} holds rootObjectName but is never used, so
      // each statement addresses path directly.
      switch (theEvent.Type) {
        case Action.OnAfterPropertyChanged: {
            PropertyArgs args = theEvent as PropertyArgs;

            // a bit of decoration makes more format readable output
            if (args.NewData is string) {
              strB.AppendFormat(
                    "\t{1} = \"{2}\"\r\n",
                    rootObjectName,
                    path,
                    Convert.ToString(args.NewData).Replace("\"", "\"\"").Replace("\r\n", "\" & vbCrLf & \"").Replace("\r", "\" & vbCr & \"").Replace("\n", "\" & vbLf & \""));
            }
            else if (args.NewData is Enum) {
              // Example: an enum value Red whose underlying value is 2 gives the comment line "'
              // Red == 2" followed by "obj.Color = 2", so the script assigns the number and keeps
              // the name readable.
              strB.AppendFormat(
                    "\t' {3} == {2}\r\n\t{1} = {2}\r\n",
                    rootObjectName,
                    path,
                    // cast up to the underlying type
                    Convert.ToInt32(args.NewData),
                    Convert.ToString(args.NewData));
            }
            else {
              // Other values are written without quotes using Convert.ToString; for example the
              // boolean true becomes True.
              strB.AppendFormat(
                    "\t{1} = {2}\r\n",
                    rootObjectName,
                    path,
                    Convert.ToString(args.NewData, CultureInfo.InvariantCulture));
            }

            break;
          }
        case Action.OnAfterInsert: {
            InsertArgs args = theEvent as InsertArgs;
            // Slot {3} is the inserted object's sanitized XML and {4} is the key value; the array
            // form passes both to InsertBefore, while the map form passes only the XML to Add.
            object[] formatArgs = new object[] {
                  context.Counter,  // for name munging
                  rootObjectName,
                  path,
                  SanitizeXml((args.NewData as AomObjectBase).Xml),
                  args.KeyValue
              };
            if (args.Source is IAomArray) {
              strB.AppendFormat(
                    "\tDim obj{0}\r\n\tSet obj{0} = {2}.InsertBefore(\"{3}\",{4})\r\n",
                    formatArgs);
            }
            if (args.Source is IAomMap) {
              strB.AppendFormat(
                    "\tDim obj{0}\r\n\tSet obj{0} = {2}.Add(\"{3}\")\r\n",
                    formatArgs);
            }
            // The counter goes up even when the source is neither an array nor a map and no text
            // was written.
            context.Counter++;
            break;
          }
        case Action.OnAfterRemove: {
            RemoveArgs args = theEvent as RemoveArgs;
            object[] formatArgs = new object[] {
                  context.Counter,  // for name munging
                  rootObjectName,
                  path,
                  args.KeyValue
              };
            // Arrays remove by the key value written without quotes, while maps remove by the key
            // written as a quoted string.
            if (args.Source is IAomArray) {
              strB.AppendFormat(
                    "\tDim obj{0}\r\n\tSet obj{0} = {2}.Remove({3})\r\n",
                    formatArgs);
            }
            if (args.Source is IAomMap) {
              strB.AppendFormat(
                    "\tDim obj{0}\r\n\tSet obj{0} = {2}.Remove(\"{3}\")\r\n",
                    formatArgs);
            }
            context.Counter++;
            break;
          }
        case Action.OnAfterPutItem: {
            PutItemArgs args = theEvent as PutItemArgs;
            strB.AppendFormat(
                  "\tSet {1}.Item({2}) = \"{3}\"\r\n",
                  rootObjectName,
                  path,
                  args.Index,
                  SanitizeXml((args.NewData).Xml)
              );
            break;
          }
        case Action.OnAfterSwap: {
            SwapArgs args = theEvent as SwapArgs;
            strB.AppendFormat(
                  "\t{1}.Swap({2},{3})\r\n",
                  rootObjectName,
                  path,
                  args.FirstIndex,
                  args.SecondIndex
              );
            break;
          }
        case Action.OnAfterReorder: {
            ReorderArgs args = theEvent as ReorderArgs;
            // The indices are embedded as a quoted string and the target index as a number; for
            // example Indices "1,3" with TargetIndex 0 gives path.Reorder "1,3",0.
            strB.AppendFormat(
                  "\t{1}.Reorder \"{2}\",{3}\r\n",
                  rootObjectName,
                  path,
                  args.Indices,
                  args.TargetIndex
              );
            break;
          }
        case Action.OnAfterUnreorder: {
            UnreorderArgs args = theEvent as UnreorderArgs;
            strB.AppendFormat(
                  "\t{1}.Unreorder \"{2}\",{3}\r\n",
                  rootObjectName,
                  path,
                  args.Indices,
                  args.TargetIndex
              );
            break;
          }
        case Action.OnAfterClear: {
            strB.AppendFormat(
                  "\t{1}.Clear()\r\n",
                  rootObjectName,
                  path
              );
            break;
          }
        case Action.OnAfterRemoveCollection: {
            RemoveCollectionArgs args = theEvent as RemoveCollectionArgs;
            // The count comes from OldItems.Count, so the script removes that many items starting
            // at FirstIndex.
            strB.AppendFormat(
                    "\tDim objs{0}\r\n\tSet objs{0} = {2}.RemoveCollection({3}, {4})\r\n",
                    context.Counter,  // for name munging
                    rootObjectName,
                    path,
                    args.FirstIndex,
                    args.OldItems.Count
                );
            context.Counter++;
            break;
          }
        case Action.OnAfterInsertCollection: {
            InsertCollectionArgs args = theEvent as InsertCollectionArgs;
            // The Xml property of NewItems is read through reflection because its static type does
            // not expose it; this throws if the runtime type has no public Xml property.
            strB.AppendFormat(
                    "\tDim objs{0}\r\n\tSet objs{0} = {2}.InsertCollection({3}, \"{4}\")\r\n",
                    context.Counter,  // for name munging
                    rootObjectName,
                    path,
                    args.Index,
                    SanitizeXml(args.NewItems.GetType().InvokeMember("Xml", BindingFlags.GetProperty, null, args.NewItems, null).ToString())
                );
            context.Counter++;
            break;
          }
        case Action.OnAfterRemoveMultiple: {
            RemoveMultipleArgs args = theEvent as RemoveMultipleArgs;
            strB.AppendFormat(
                    "\tDim objs{0}\r\n\tSet objs{0} = {2}.RemoveMultiple(\"{3}\")\r\n",
                    context.Counter,  // for name munging
                    rootObjectName,
                    path,
                    args.Indices
                );
            context.Counter++;
            break;
          }
        case Action.OnAfterInsertMultiple: {
            InsertMultipleArgs args = theEvent as InsertMultipleArgs;
            object tempObj = args.NewItems.GetType().InvokeMember("Xml", BindingFlags.GetProperty, null, args.NewItems, null);
            strB.AppendFormat(
                    "\tDim objs{0}\r\n\tSet objs{0} = {2}.InsertMultiple(\"{3}\", \"{4}\")\r\n",
                    context.Counter,  // for name munging
                    rootObjectName,
                    path,
                    args.Indices,
                    SanitizeXml(tempObj.ToString())
                );
            context.Counter++;
            break;
          }
        case Action.OnAfterReset: {
            strB.AppendFormat(
                  "\t{1}.Reset()\r\n",
                  rootObjectName,
                  path
              );
            break;
          }
        case Action.OnAfterParseXml: {
            ParseXmlArgs args = theEvent as ParseXmlArgs;
            strB.AppendFormat(
                  "\t{1}.ParseXml(\"{2}\")\r\n",
                  rootObjectName,
                  path,
                  SanitizeXml(args.SourceString)
              );
            break;
          }
        // Query events produce no text; the transaction overload also skips them before calling
        // this method.
        case Action.OnQueryPath: {
            // do nothing
            break;
          }
        // Before-events and any unlisted type write only a VBScript comment line, so the script
        // still runs without replaying them.
        case Action.OnBeforeInsert:
        case Action.OnBeforeRemove:
        case Action.OnBeforePutItem:
        case Action.OnBeforeClear:
        case Action.OnBeforeSwap:
        case Action.OnBeforeRemoveMultiple:
        case Action.OnBeforeInsertMultiple:
        case Action.OnBeforeReorder:
        case Action.OnBeforeUnreorder:
        case Action.OnBeforeInsertCollection:
        case Action.OnBeforeRemoveCollection:
        case Action.OnBeforeReset:
        default: {
            strB.Append("'  Unknown Changed\r\n");
            break;
          }
      }

      Result = strB.ToString();
    }

    public void Generate(IContext theContext, Records theTransactions, string rootObjectName, out string Result) {
      VBScriptContext context = theContext as VBScriptContext;

      #region Guards
      if (context == null) {
        throw new ArgumentNullException("context");
      }

      if (theTransactions == null) {
        throw new ArgumentNullException("theTransactions");
      }
      #endregion Guards

      StringBuilder strB = new StringBuilder();

      // Records are handled in the order Records enumerates them, and the events inside each in
      // the order HistoryStack enumerates them.
      foreach (Record rec in theTransactions) {
        foreach (AomEventArgsBase eventArgs in rec.Events) {
          if (eventArgs.Type != Action.OnQueryPath) {
            // Result is reused as scratch for each event, and the extra CRLF puts a blank line
            // between the generated blocks.
            Generate(context, eventArgs, rootObjectName, rec.Path, out Result);
            strB.AppendFormat("{0}\r\n", Result);
          }
        }
      }

      Result = strB.ToString();
    }

    // Protected Methods (1) 

    protected string SanitizeXml(string xml) {
      #region Guards
      if (xml == null) {
        throw new ArgumentNullException("xml");
      }
      #endregion Guards

      // Carriage-return and line-feed pairs are removed first, then any stray CR or LF; double
      // quotes become single quotes so the text fits inside a VBScript "..." literal. Example: <a
      // x="1">, CRLF, </a> becomes <a x='1'></a>.
      xml = xml.Replace("\r\n", "");
      xml = xml.Replace("\"", "'");

      //this shouldn't happen, but there's a single case when sanitizing the text before, where
      // carraige return / line feeds are put into non-string attributes
      // this prevents all ocurrences from being removed, converting them toi xhtml then takes 
      // the "'s into &quots;

      xml = xml.Replace("\r", "");
      xml = xml.Replace("\n", "");
      return xml;
    }

    #endregion Methods

  }

}
