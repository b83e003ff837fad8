/*
 * 
 *  DO NOT MODIFY THESE FILES AS THEY WILL BE REPLACED THE NEXT TIME THEY ARE AUTO-GENERATED 
 * 
 * 
 * _AomObjectFactoryBase.cs 
 * _AomObjectBase.cs
 * ValroTroSchemaDefinition.cs
 * IAomSerializable.cs
 * _<Class>Collection.cs 
 * _<Class>Dictionary.cs  
 * _<Class>BinaryReader.cs  
 * _<Class>BinaryWriter.cs  
 * _<Class>XmlSerializer.cs
 * _<Class>.cs
 * 
 *  DO NOT MODIFY THESE FILES AS THEY WILL BE REPLACED THE NEXT TIME THEY ARE AUTO-GENERATED 
*/

using ValroTro.Aom;
using ValroTro.Aom.Schema;
using ValroTro.Aom.Schema.Structures;


namespace ElteTro.WAVE
{
    /// <summary>
    /// Represents the static footprint of the schema.
    /// Should typically be serialised out to XML.
    /// </summary>

    public class ElteTroSchemaHelper : Definition
    {
        /// <summary>
        /// The schema this constructor builds and fills, and GetStaticSchema hands out this same
        /// instance. Every namespace, class, attribute, object reference, enum field, enumeration
        /// and method is entered in one of its flat tables, keyed by fully qualified name. It also
        /// goes into the table of the namespace or class that owns it. Because the field is public
        /// and writable, replacing or editing it changes what GetStaticSchema returns afterwards.
        /// </summary>
        public AomStaticSchema Static;

        /// <summary>
        /// Returns a filled in structure representing the static schema.
        /// </summary>
        public override AomStaticSchema GetStaticSchema()
        {
            // Returns the field itself, without building or copying anything; all the work happens
            // once in the constructor. Two calls give back the same object, so a caller that edits
            // the returned schema edits it for every later caller too.
            return Static;
        }
        
		/// <summary>
		/// Initialise a new instance of the <see cref="ElteTroSchemaHelper"/> class.
		/// </summary>
        public ElteTroSchemaHelper():
            base()
        {  
            // Create/cast structures

            Static = new AomStaticSchema();


            // Set the (fully qualified) root namespace name

            RootNamespaceName = "";


            // These eight locals are reused through the whole constructor. Each holds the most
            // recently created namespace, class, attribute, object reference, enum field,
            // enumeration, method or parameter. Every Add that follows attaches to whatever they
            // hold at that moment, so the order of the blocks below matters: an attribute written
            // after the next class is created would be filed under that class instead.
            AomNamespace g;
            AomClass h;
            AomAttribute i;
            AomObject j;
            AomEnum k;
            AomEnumeration l;
            AomMethod m;
            AomParameter n;
            // Create the schema data structures


            g = new AomNamespace();

            // Name is the short name and FullyQualifiedName the dotted path from the root. For a
            // root namespace like this one the parent is empty and both names are the same,
            // "Scheduling".
            g.Name = "Scheduling"; 
            g.ParentNamespaceName = "";
            g.FullyQualifiedName = "Scheduling";
            // Namespaces are registered only in the schema-wide table, keyed by fully qualified
            // name. No list of child namespaces is kept anywhere; nesting exists only through each
            // namespace's ParentNamespaceName string.
            Static.Namespaces.Add(g.FullyQualifiedName, g);

            // Every class block follows the same steps. Create the class and set its names and
            // collection flags. Add it under its short name to the current namespace and under its
            // fully qualified name to the schema. Record its base class. Then add its members
            // while h still refers to it.
            h = new AomClass();

            // The short Name is the key in the namespace's class table, so it only has to be
            // unique within Scheduling. The fully qualified name, which carries the namespace
            // prefix, is the schema-wide key.
            h.Name = "TaskBase";
            h.FullyQualifiedName = "Scheduling.TaskBase";
            // ParentNamespaceName holds the fully qualified name of the owning namespace. It must
            // name the namespace that g currently refers to, because the class is added to
            // g.Classes below whatever this string says.
            h.ParentNamespaceName = "Scheduling";
            // A plain class: both collection flags are false, and ElemType and Key stay empty
            // because they only have meaning on classes that set IsCollection.
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            // TaskBase extends nothing, so both Extends fields are empty strings. The task classes
            // in ElteTro.Tasks set them to "Scheduling" and "TaskBase" instead.
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            // Every class gets an inheritance entry mapping its fully qualified name to that of
            // its base, and an empty string marks a class with no base. These entries are
            // literals, so they must be kept in step with ExtendsNamespaceName and
            // ExtendsClassName by hand. The inheritance lists are built only after the last class
            // is registered, at the end of the constructor.
            Static.Inheritance.Add("Scheduling.TaskBase",  "");


            // Every attribute block follows one pattern. Create the attribute and name it, give
            // its type and default as strings, and call Sanitize. Then register it under its short
            // name in the current class and under its fully qualified name schema-wide.
            i = new AomAttribute();

            // The attribute's FullyQualifiedName is the class's fully qualified name plus a dot
            // plus the attribute name, here "Scheduling.TaskBase" plus "Identifier".
            i.Name = "Identifier"; 
            i.FullyQualifiedName = "Scheduling.TaskBase.Identifier";
            // Types are written as schema type names in strings: guid, string, time, datetime,
            // boolean, uinteger8, uinteger32 and uinteger64 all occur. Nothing in this constructor
            // checks them against a list, so a misspelt type goes into the schema as written.
            i.Type = "guid"; 
            // Defaults are kept as text, never as typed values. Identifier uses the same "*"
            // default as every other guid, time and datetime attribute in this schema.
            i.Default = "*";
            // Sanitize always runs after the name, type, default and any range properties are set,
            // and before the attribute enters either table, so it sees the finished definition.
            // Properties added after this call would come after that step.
            i.Sanitize();
            // Identifier is also the Key of TaskBaseDictionary further down. Renaming this
            // attribute means changing that Key string to match, since the two are linked only by
            // name.
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Description"; 
            i.FullyQualifiedName = "Scheduling.TaskBase.Description";
            i.Type = "string"; 
            // Most string attributes in this schema default to an empty string, but Description
            // has non-empty placeholder text as its default.
            i.Default = "TODO:Describe task";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            // The other string attributes of TaskBase, FullyQualifiedUserName included, default to
            // the empty string.
            i.Name = "FullyQualifiedUserName"; 
            i.FullyQualifiedName = "Scheduling.TaskBase.FullyQualifiedUserName";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            // TaskBase carries two schedule values of different schema types, SchedulingTime as
            // time and SchedulingDateTime as datetime. Both use the "*" default.
            i.Name = "SchedulingTime"; 
            i.FullyQualifiedName = "Scheduling.TaskBase.SchedulingTime";
            i.Type = "time"; 
            i.Default = "*";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "SchedulingDateTime"; 
            i.FullyQualifiedName = "Scheduling.TaskBase.SchedulingDateTime";
            i.Type = "datetime"; 
            i.Default = "*";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // Enum-typed members are AomEnum entries rather than attributes.
            // FullyQualifiedTypeName names the schema enumeration that lists the allowed
            // identifiers, and Value holds the default as an integer.
            k = new AomEnum();
            k.Name = "SchedulingType";
            k.FullyQualifiedName = "Scheduling.TaskBase.SchedulingType";
            // Points at Scheduling.SchedulingType, which is registered only at the end of this
            // namespace's section. The link is a name string, so nothing here needs the
            // enumeration to exist yet.
            k.FullyQualifiedTypeName = "Scheduling.SchedulingType";
            // The default comes from the compiled Scheduling.SchedulingType enum cast to int, not
            // from the schema enumeration of the same name. The schema lists None as "0", so the
            // stored default matches the schema only while the compiled enum and the identifiers
            // registered below agree.
            k.Value = (int)Scheduling.SchedulingType.None;
            // Enum members are registered twice like attributes: under the short name in h.Enums
            // and under the fully qualified name in Static.Enums.
            h.Enums.Add(k.Name, k);
            Static.Enums.Add(k.FullyQualifiedName, k);


            // A keyed collection class that holds TaskBase elements, each looked up by its
            // Identifier attribute.
            h = new AomClass();

            h.Name = "TaskBaseDictionary";
            h.FullyQualifiedName = "Scheduling.TaskBaseDictionary";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = true;
            // IsKeyedCollection is only ever set together with IsCollection. Every keyed class in
            // this schema also gives an element type and a Key.
            h.IsKeyedCollection = true;
            // ElemType is the element class's fully qualified name, not its short name, even when
            // both classes share a namespace.
            h.ElemType = "Scheduling.TaskBase";
            // Key names an attribute of the element type, here the guid Identifier added to
            // TaskBase above. The string is not checked against that class in this constructor.
            h.Key = "Identifier";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.TaskBaseDictionary",  "");


            h = new AomClass();

            h.Name = "TaskBaseCollection";
            h.FullyQualifiedName = "Scheduling.TaskBaseCollection";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.TaskBaseCollection",  "");


            h = new AomClass();

            // TaskExecutionContextBase's TaskGuid attribute is the key of
            // TaskExecutionContextBaseDictionary below. SchedulingSnapshot refers to both the
            // keyed and the unkeyed container of this class.
            h.Name = "TaskExecutionContextBase";
            h.FullyQualifiedName = "Scheduling.TaskExecutionContextBase";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.TaskExecutionContextBase",  "");


            i = new AomAttribute();

            // TaskGuid has type guid and the same "*" default as TaskBase.Identifier, so both keys
            // used in this namespace's dictionaries, Identifier and TaskGuid, are guids.
            i.Name = "TaskGuid"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.TaskGuid";
            i.Type = "guid"; 
            i.Default = "*";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            // Unsigned 32-bit counters and identifiers in this schema all default to "0".
            i.Name = "TaskThreadIdentifier"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.TaskThreadIdentifier";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "PercentCompleted"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.PercentCompleted";
            i.Type = "uinteger32"; 
            i.Default = "0";
            // Range limits are attached as string properties named minvalue and maxvalue before
            // Sanitize runs. Here they are "0" and "100", so the default "0" sits on the lower
            // bound. The schema only records these limits; no value is checked against them in
            // this constructor.
            i.Properties.Add("minvalue", "0");
            // Sanitize shares the line with the last property, so it still runs after both range
            // properties are added.
            i.Properties.Add("maxvalue", "100"); i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            // StartedDateTime and CompletedDateTime both use the datetime type with the "*"
            // default, like TaskBase.SchedulingDateTime.
            i.Name = "StartedDateTime"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.StartedDateTime";
            i.Type = "datetime"; 
            i.Default = "*";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "CompletedDateTime"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.CompletedDateTime";
            i.Type = "datetime"; 
            i.Default = "*";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Cancelled"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.Cancelled";
            i.Type = "boolean"; 
            // Boolean defaults are written as the lowercase strings "true" or "false".
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Result"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.Result";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            // InternalHResult is stored as an unsigned 32-bit value with default "0", next to the
            // free-text Result string above.
            i.Name = "InternalHResult"; 
            i.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.InternalHResult";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // The member name and the type name differ here. The enum member is called
            // TaskSchedulingState, while FullyQualifiedTypeName points at
            // Scheduling.SchedulingState. Name identifies the member inside the class, and only
            // the type string ties it to the enumeration.
            k = new AomEnum();
            k.Name = "TaskSchedulingState";
            k.FullyQualifiedName = "Scheduling.TaskExecutionContextBase.TaskSchedulingState";
            k.FullyQualifiedTypeName = "Scheduling.SchedulingState";
            // The default is taken from the compiled Scheduling.SchedulingState.None, and the
            // schema enumeration below lists None as "0".
            k.Value = (int)Scheduling.SchedulingState.None;
            h.Enums.Add(k.Name, k);
            Static.Enums.Add(k.FullyQualifiedName, k);


            // An unkeyed collection: IsCollection is true, IsKeyedCollection is false and Key is
            // empty, so elements are held without a lookup key. The keyed counterpart for the same
            // element type follows.
            h = new AomClass();

            h.Name = "TaskExecutionContextBaseCollection";
            h.FullyQualifiedName = "Scheduling.TaskExecutionContextBaseCollection";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "Scheduling.TaskExecutionContextBase";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.TaskExecutionContextBaseCollection",  "");


            h = new AomClass();

            // Same element type as the collection above, but keyed. Two classes are registered
            // because the schema keeps the keyed and unkeyed forms as separate classes.
            h.Name = "TaskExecutionContextBaseDictionary";
            h.FullyQualifiedName = "Scheduling.TaskExecutionContextBaseDictionary";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = true;
            h.IsKeyedCollection = true;
            h.ElemType = "Scheduling.TaskExecutionContextBase";
            // Keyed by TaskGuid, the guid attribute of TaskExecutionContextBase, so each element's
            // key value is its TaskGuid attribute.
            h.Key = "TaskGuid";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.TaskExecutionContextBaseDictionary",  "");


            h = new AomClass();

            // MethodRegistrar has a single attribute and no objects or enum members.
            h.Name = "MethodRegistrar";
            h.FullyQualifiedName = "Scheduling.MethodRegistrar";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.MethodRegistrar",  "");


            // This Name attribute goes to MethodRegistrar because h still refers to it. It is also
            // the Key of MethodRegistrarDictionary, created next.
            i = new AomAttribute();

            i.Name = "Name"; 
            i.FullyQualifiedName = "Scheduling.MethodRegistrar.Name";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // Keyed the same way as the other dictionaries: the Key string below names
            // MethodRegistrar's only attribute, so registrars are looked up by their Name.
            h.Name = "MethodRegistrarDictionary";
            h.FullyQualifiedName = "Scheduling.MethodRegistrarDictionary";
            h.ParentNamespaceName = "Scheduling";
            h.IsCollection = true;
            h.IsKeyedCollection = true;
            h.ElemType = "Scheduling.MethodRegistrar";
            h.Key = "Name";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.MethodRegistrarDictionary",  "");


            // The schema enumerations are registered after all classes of the namespace, while g
            // still refers to Scheduling. They go into g.Enumerations, so moving this block past
            // the next namespace assignment would file them under Scheduling.Debugging instead.
            l = new AomEnumeration();
            l.Name = "SchedulingState";
            l.FullyQualifiedName = "Scheduling.SchedulingState";
            // Both Scheduling enumerations use AomEnumerationType.AomBits, as do the two ElteTro
            // enumerations registered later.
            l.Type = AomEnumerationType.AomBits;
            // Identifiers are keyed by name, and each carries three strings: the name, the numeric
            // value as text, and a third that here repeats the name. SchedulingState runs from
            // None "0" to NeverExecuted "5" in steps of one.
            l.Identifiers.Add("None", new AomEnumerationIdentifier("None", "0", "None"));
            l.Identifiers.Add("Queued", new AomEnumerationIdentifier("Queued", "1", "Queued"));
            l.Identifiers.Add("Pending", new AomEnumerationIdentifier("Pending", "2", "Pending"));
            l.Identifiers.Add("Executing", new AomEnumerationIdentifier("Executing", "3", "Executing"));
            l.Identifiers.Add("Completed", new AomEnumerationIdentifier("Completed", "4", "Completed"));
            l.Identifiers.Add("NeverExecuted", new AomEnumerationIdentifier("NeverExecuted", "5", "NeverExecuted"));
            // Sanitize is called only after the identifier set is complete, with ", " as its
            // argument. The same call closes every enumeration in this schema.
            l.Sanitize(", ");
            g.Enumerations.Add(l.Name, l);
            Static.Enumerations.Add(l.FullyQualifiedName, l);
            // Reassigning l starts a new enumeration. The previous one is already in both
            // g.Enumerations and Static.Enumerations, so it stays registered.
            l = new AomEnumeration();
            l.Name = "SchedulingType";
            l.FullyQualifiedName = "Scheduling.SchedulingType";
            l.Type = AomEnumerationType.AomBits;
            // The three SchedulingType identifiers run "0", "1" and "2". None at "0" is the
            // identifier named by the default of the TaskBase.SchedulingType enum member.
            l.Identifiers.Add("None", new AomEnumerationIdentifier("None", "0", "None"));
            l.Identifiers.Add("Time", new AomEnumerationIdentifier("Time", "1", "Time"));
            l.Identifiers.Add("DateTime", new AomEnumerationIdentifier("DateTime", "2", "DateTime"));
            l.Sanitize(", ");
            g.Enumerations.Add(l.Name, l);
            Static.Enumerations.Add(l.FullyQualifiedName, l);

            // A child namespace: Name is the short "Debugging", ParentNamespaceName is the
            // parent's full name, and FullyQualifiedName joins them with a dot. From here on
            // classes go into this namespace, because g now refers to it.
            g = new AomNamespace();

            g.Name = "Debugging"; 
            g.ParentNamespaceName = "Scheduling";
            g.FullyQualifiedName = "Scheduling.Debugging";
            Static.Namespaces.Add(g.FullyQualifiedName, g);

            h = new AomClass();

            h.Name = "SchedulingSnapshot";
            h.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot";
            // A class's ParentNamespaceName takes the namespace's full dotted name,
            // "Scheduling.Debugging", not its short name "Debugging".
            h.ParentNamespaceName = "Scheduling.Debugging";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("Scheduling.Debugging.SchedulingSnapshot",  "");


            i = new AomAttribute();

            // SchedulingSnapshot's four attributes are all unsigned 32-bit values defaulting to
            // "0". The rest of the class is references to Scheduling containers.
            i.Name = "CompletedDiscardTime"; 
            i.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.CompletedDiscardTime";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "PoolSize"; 
            i.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.PoolSize";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "ThreadWaitTimeout"; 
            i.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.ThreadWaitTimeout";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "MonitorThreadIdentifier"; 
            i.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.MonitorThreadIdentifier";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // Object references describe contained sub-objects. Name is the member name in the
            // owning class, and the type is given twice: as a namespace plus short name, and as
            // the joined fully qualified name. Here "Scheduling" plus "TaskBaseDictionary" gives
            // "Scheduling.TaskBaseDictionary", and the two forms must agree.
            j = new AomObject();
            j.Name = "AllTasks";
            j.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.AllTasks";
            // TypeNamespaceName is the namespace of the referenced class, "Scheduling", not the
            // owning class's namespace "Scheduling.Debugging". References may cross namespaces.
            j.TypeNamespaceName = "Scheduling";
            j.TypeName = "TaskBaseDictionary";
            j.FullyQualifiedTypeName = "Scheduling.TaskBaseDictionary";
            // Object references are registered like attributes: under the short member name in
            // h.Objects and under the fully qualified name in Static.Objects.
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            // The snapshot spreads the contexts over four members that use both container forms.
            // Queued and executing contexts use the keyed dictionary, and pending and completed
            // contexts use the unkeyed collection.
            j.Name = "QueuedTasksContexts";
            j.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.QueuedTasksContexts";
            j.TypeNamespaceName = "Scheduling";
            j.TypeName = "TaskExecutionContextBaseDictionary";
            j.FullyQualifiedTypeName = "Scheduling.TaskExecutionContextBaseDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "PendingTasksContexts";
            j.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.PendingTasksContexts";
            j.TypeNamespaceName = "Scheduling";
            // PendingTasksContexts refers to the unkeyed collection class, so its elements are not
            // looked up by TaskGuid as the queued ones are.
            j.TypeName = "TaskExecutionContextBaseCollection";
            j.FullyQualifiedTypeName = "Scheduling.TaskExecutionContextBaseCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "ExecutingTasksContexts";
            j.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.ExecutingTasksContexts";
            j.TypeNamespaceName = "Scheduling";
            j.TypeName = "TaskExecutionContextBaseDictionary";
            j.FullyQualifiedTypeName = "Scheduling.TaskExecutionContextBaseDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "CompletedTasksContexts";
            j.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.CompletedTasksContexts";
            j.TypeNamespaceName = "Scheduling";
            j.TypeName = "TaskExecutionContextBaseCollection";
            j.FullyQualifiedTypeName = "Scheduling.TaskExecutionContextBaseCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            // The Methods member refers to MethodRegistrarDictionary, so the registrars it holds
            // are keyed by their Name attribute.
            j.Name = "Methods";
            j.FullyQualifiedName = "Scheduling.Debugging.SchedulingSnapshot.Methods";
            j.TypeNamespaceName = "Scheduling";
            j.TypeName = "MethodRegistrarDictionary";
            j.FullyQualifiedTypeName = "Scheduling.MethodRegistrarDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            // The second root namespace: its parent is empty and both its names are "ElteTro".
            // Every class up to the Tasks namespace is added to it.
            g = new AomNamespace();

            g.Name = "ElteTro"; 
            g.ParentNamespaceName = "";
            g.FullyQualifiedName = "ElteTro";
            Static.Namespaces.Add(g.FullyQualifiedName, g);

            h = new AomClass();

            // Service has one attribute, SystemName, which is also the Key of ServiceDictionary.
            // Configuration and Discovery both refer to ServiceDictionary under the same member
            // name, VirtualServices.
            h.Name = "Service";
            h.FullyQualifiedName = "ElteTro.Service";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Service",  "");


            i = new AomAttribute();

            i.Name = "SystemName"; 
            i.FullyQualifiedName = "ElteTro.Service.SystemName";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "ServiceDictionary";
            h.FullyQualifiedName = "ElteTro.ServiceDictionary";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = true;
            h.ElemType = "ElteTro.Service";
            // Keyed by SystemName, so each service's lookup key is its SystemName attribute
            // string.
            h.Key = "SystemName";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.ServiceDictionary",  "");


            h = new AomClass();

            // PrivateFolder combines a Path key, two boolean attributes and an Access enum member.
            // Configuration holds these folders in a dictionary keyed by Path.
            h.Name = "PrivateFolder";
            h.FullyQualifiedName = "ElteTro.PrivateFolder";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.PrivateFolder",  "");


            i = new AomAttribute();

            // Short attribute names such as Path repeat across many classes. The per-class table
            // uses "Path" as the key, while the schema-wide table uses
            // "ElteTro.PrivateFolder.Path", so the entries never collide.
            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.PrivateFolder.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Recurse"; 
            i.FullyQualifiedName = "ElteTro.PrivateFolder.Recurse";
            i.Type = "boolean"; 
            // Recurse defaults to "true" and the ReadOnly attribute below to "false". The Access
            // enum member that follows has its own default.
            i.Default = "true";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "ReadOnly"; 
            i.FullyQualifiedName = "ElteTro.PrivateFolder.ReadOnly";
            i.Type = "boolean"; 
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // Access is an enum member of type ElteTro.PrivateFolderAccess, whose identifiers
            // are registered near the end of the ElteTro section.
            k = new AomEnum();
            k.Name = "Access";
            k.FullyQualifiedName = "ElteTro.PrivateFolder.Access";
            k.FullyQualifiedTypeName = "ElteTro.PrivateFolderAccess";
            // The default is the compiled PrivateFolderAccess.ReadOnly cast to int. The schema
            // enumeration lists ReadOnly as "1".
            k.Value = (int)PrivateFolderAccess.ReadOnly;
            h.Enums.Add(k.Name, k);
            Static.Enums.Add(k.FullyQualifiedName, k);


            h = new AomClass();

            h.Name = "PrivateFolderDictionary";
            h.FullyQualifiedName = "ElteTro.PrivateFolderDictionary";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = true;
            h.ElemType = "ElteTro.PrivateFolder";
            // Keyed by Path, so a folder's lookup key is its Path attribute.
            h.Key = "Path";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.PrivateFolderDictionary",  "");


            h = new AomClass();

            // FileIdentity holds a Path, a SpecificVersion flag that defaults to "false", and
            // MinVersion and MaxVersion kept as plain strings with empty defaults rather than as a
            // version type.
            h.Name = "FileIdentity";
            h.FullyQualifiedName = "ElteTro.FileIdentity";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.FileIdentity",  "");


            i = new AomAttribute();

            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.FileIdentity.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "SpecificVersion"; 
            i.FullyQualifiedName = "ElteTro.FileIdentity.SpecificVersion";
            i.Type = "boolean"; 
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "MinVersion"; 
            i.FullyQualifiedName = "ElteTro.FileIdentity.MinVersion";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "MaxVersion"; 
            i.FullyQualifiedName = "ElteTro.FileIdentity.MaxVersion";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // An unkeyed collection of FileIdentity. Identity refers to it as KnownFiles, so
            // several entries may share the same Path.
            h.Name = "FileIdentityCollection";
            h.FullyQualifiedName = "ElteTro.FileIdentityCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.FileIdentity";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.FileIdentityCollection",  "");


            h = new AomClass();

            // Identity has no attributes, only the KnownFiles object. ApplicationSettings refers
            // to it through a member that is also named Identity; classes and members sit in
            // separate tables, so the shared name is allowed.
            h.Name = "Identity";
            h.FullyQualifiedName = "ElteTro.Identity";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Identity",  "");


            j = new AomObject();
            j.Name = "KnownFiles";
            j.FullyQualifiedName = "ElteTro.Identity.KnownFiles";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "FileIdentityCollection";
            j.FullyQualifiedTypeName = "ElteTro.FileIdentityCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            // ExclusionBase is the base of the four exclusion classes below. It carries the only
            // Path among them, because the derived classes declare no attributes of their own.
            h.Name = "ExclusionBase";
            h.FullyQualifiedName = "ElteTro.ExclusionBase";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.ExclusionBase",  "");


            i = new AomAttribute();

            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.ExclusionBase.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "ExclusionCollection";
            h.FullyQualifiedName = "ElteTro.ExclusionCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            // The element type is the base class ExclusionBase. Each derived exclusion class also
            // gets its own unkeyed collection typed to itself.
            h.ElemType = "ElteTro.ExclusionBase";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.ExclusionCollection",  "");


            h = new AomClass();

            h.Name = "FileExclusion";
            h.FullyQualifiedName = "ElteTro.FileExclusion";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            // A derived class names its base twice: as a namespace plus short name in
            // ExtendsNamespaceName and ExtendsClassName, and as the joined name in the inheritance
            // entry. "ElteTro" plus "ExclusionBase" gives "ElteTro.ExclusionBase".
            h.ExtendsNamespaceName = "ElteTro";
            h.ExtendsClassName = "ExclusionBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            // The base is given as a fully qualified name, and it must name the same class as the
            // two Extends fields above.
            Static.Inheritance.Add("ElteTro.FileExclusion",  "ElteTro.ExclusionBase");


            h = new AomClass();

            // Typed to the derived FileExclusion rather than to ExclusionBase. Its own Extends
            // fields stay empty, because a collection's element type says nothing about its own
            // base.
            h.Name = "FileExclusionCollection";
            h.FullyQualifiedName = "ElteTro.FileExclusionCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.FileExclusion";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.FileExclusionCollection",  "");


            h = new AomClass();

            // Same pattern as FileExclusion: derived from ExclusionBase, no attributes of its own,
            // and followed by its own unkeyed collection.
            h.Name = "FolderExclusion";
            h.FullyQualifiedName = "ElteTro.FolderExclusion";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "ElteTro";
            h.ExtendsClassName = "ExclusionBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.FolderExclusion",  "ElteTro.ExclusionBase");


            h = new AomClass();

            h.Name = "FolderExclusionCollection";
            h.FullyQualifiedName = "ElteTro.FolderExclusionCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.FolderExclusion";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.FolderExclusionCollection",  "");


            h = new AomClass();

            // KernelObjectExclusion repeats the same derived-class pattern, with its own
            // collection class right after it.
            h.Name = "KernelObjectExclusion";
            h.FullyQualifiedName = "ElteTro.KernelObjectExclusion";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "ElteTro";
            h.ExtendsClassName = "ExclusionBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.KernelObjectExclusion",  "ElteTro.ExclusionBase");


            h = new AomClass();

            h.Name = "KernelObjectExclusionCollection";
            h.FullyQualifiedName = "ElteTro.KernelObjectExclusionCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.KernelObjectExclusion";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.KernelObjectExclusionCollection",  "");


            h = new AomClass();

            // DeviceClassExclusion is the fourth ExclusionBase subclass. It and its collection
            // complete the exclusion group.
            h.Name = "DeviceClassExclusion";
            h.FullyQualifiedName = "ElteTro.DeviceClassExclusion";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "ElteTro";
            h.ExtendsClassName = "ExclusionBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DeviceClassExclusion",  "ElteTro.ExclusionBase");


            h = new AomClass();

            h.Name = "DeviceClassExclusionCollection";
            h.FullyQualifiedName = "ElteTro.DeviceClassExclusionCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.DeviceClassExclusion";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DeviceClassExclusionCollection",  "");


            h = new AomClass();

            // In ApplicationSettings, Name is the Key of ApplicationSettingsCollection, so the
            // settings are looked up by this string.
            h.Name = "ApplicationSettings";
            h.FullyQualifiedName = "ElteTro.ApplicationSettings";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.ApplicationSettings",  "");


            i = new AomAttribute();

            i.Name = "Name"; 
            i.FullyQualifiedName = "ElteTro.ApplicationSettings.Name";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "UserEditable"; 
            i.FullyQualifiedName = "ElteTro.ApplicationSettings.UserEditable";
            i.Type = "boolean"; 
            // UserEditable defaults to "false", while the two boolean attributes after it default
            // to "true".
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "ElteTroEnabled"; 
            i.FullyQualifiedName = "ElteTro.ApplicationSettings.ElteTroEnabled";
            i.Type = "boolean"; 
            i.Default = "true";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "LowPriviledge"; 
            i.FullyQualifiedName = "ElteTro.ApplicationSettings.LowPriviledge";
            i.Type = "boolean"; 
            i.Default = "true";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // An ApplicationSettings contains one Identity, which in turn contains the KnownFiles
            // collection of FileIdentity entries: a three-level chain of classes.
            j = new AomObject();
            j.Name = "Identity";
            j.FullyQualifiedName = "ElteTro.ApplicationSettings.Identity";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "Identity";
            j.FullyQualifiedTypeName = "ElteTro.Identity";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            h.Name = "ApplicationSettingsCollection";
            h.FullyQualifiedName = "ElteTro.ApplicationSettingsCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            // Despite the Collection suffix this class is keyed, with IsKeyedCollection true and
            // Key set to Name. The flags decide whether elements are keyed, not the class name.
            h.IsKeyedCollection = true;
            h.ElemType = "ElteTro.ApplicationSettings";
            h.Key = "Name";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.ApplicationSettingsCollection",  "");


            h = new AomClass();

            h.Name = "BorderColor";
            h.FullyQualifiedName = "ElteTro.BorderColor";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.BorderColor",  "");


            i = new AomAttribute();

            // The colour components are uinteger8 with a range of 0 to 255, the full range of the
            // type. The defaults R "255", G "0" and B "0" give the triple (255, 0, 0).
            i.Name = "R"; 
            i.FullyQualifiedName = "ElteTro.BorderColor.R";
            i.Type = "uinteger8"; 
            i.Default = "255";
            i.Properties.Add("minvalue", "0");
            i.Properties.Add("maxvalue", "255"); i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "G"; 
            i.FullyQualifiedName = "ElteTro.BorderColor.G";
            i.Type = "uinteger8"; 
            i.Default = "0";
            i.Properties.Add("minvalue", "0");
            i.Properties.Add("maxvalue", "255"); i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "B"; 
            i.FullyQualifiedName = "ElteTro.BorderColor.B";
            i.Type = "uinteger8"; 
            i.Default = "0";
            i.Properties.Add("minvalue", "0");
            i.Properties.Add("maxvalue", "255"); i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "AppearanceSettings";
            h.FullyQualifiedName = "ElteTro.AppearanceSettings";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.AppearanceSettings",  "");


            i = new AomAttribute();

            // BorderThickness is narrower than its uinteger8 type, with a range of 0 to 10 and a
            // default of "4" inside it.
            i.Name = "BorderThickness"; 
            i.FullyQualifiedName = "ElteTro.AppearanceSettings.BorderThickness";
            i.Type = "uinteger8"; 
            i.Default = "4";
            i.Properties.Add("minvalue", "0");
            i.Properties.Add("maxvalue", "10"); i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // AppearanceSettings contains one BorderColor object. The class and its member share
            // the name BorderColor, which the separate class and object tables allow.
            j = new AomObject();
            j.Name = "BorderColor";
            j.FullyQualifiedName = "ElteTro.AppearanceSettings.BorderColor";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "BorderColor";
            j.FullyQualifiedTypeName = "ElteTro.BorderColor";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            // GlobalExclusion does not derive from ExclusionBase. It declares its own Path and
            // tells its kinds apart with an ExclusionType enum member instead of subclasses.
            h.Name = "GlobalExclusion";
            h.FullyQualifiedName = "ElteTro.GlobalExclusion";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.GlobalExclusion",  "");


            i = new AomAttribute();

            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.GlobalExclusion.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            k = new AomEnum();
            k.Name = "ExclusionType";
            k.FullyQualifiedName = "ElteTro.GlobalExclusion.ExclusionType";
            k.FullyQualifiedTypeName = "ElteTro.GlobalExclusionType";
            // The default is the compiled GlobalExclusionType.KernelObject, which the schema
            // enumeration lists as "0".
            k.Value = (int)GlobalExclusionType.KernelObject;
            h.Enums.Add(k.Name, k);
            Static.Enums.Add(k.FullyQualifiedName, k);


            h = new AomClass();

            // Unkeyed collection, so global exclusions with the same Path may sit side by side.
            h.Name = "GlobalExclusionCollection";
            h.FullyQualifiedName = "ElteTro.GlobalExclusionCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.GlobalExclusion";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.GlobalExclusionCollection",  "");


            h = new AomClass();

            // Configuration has two boolean attributes, both defaulting to "true", and five
            // contained objects: application settings, appearance, private folders, global
            // exclusions and services.
            h.Name = "Configuration";
            h.FullyQualifiedName = "ElteTro.Configuration";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Configuration",  "");


            i = new AomAttribute();

            i.Name = "PurgeOnLogOff"; 
            i.FullyQualifiedName = "ElteTro.Configuration.PurgeOnLogOff";
            i.Type = "boolean"; 
            i.Default = "true";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "EnableKeyLoggerDetection"; 
            i.FullyQualifiedName = "ElteTro.Configuration.EnableKeyLoggerDetection";
            i.Type = "boolean"; 
            i.Default = "true";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            j = new AomObject();
            // The member ApplicationSettings is typed as ApplicationSettingsCollection, not as the
            // single ApplicationSettings class of the same name.
            j.Name = "ApplicationSettings";
            j.FullyQualifiedName = "ElteTro.Configuration.ApplicationSettings";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "ApplicationSettingsCollection";
            j.FullyQualifiedTypeName = "ElteTro.ApplicationSettingsCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "AppearanceSettings";
            j.FullyQualifiedName = "ElteTro.Configuration.AppearanceSettings";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "AppearanceSettings";
            j.FullyQualifiedTypeName = "ElteTro.AppearanceSettings";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            // PrivateFolders refers to the keyed PrivateFolderDictionary, so configured folders
            // are looked up by Path.
            j = new AomObject();
            j.Name = "PrivateFolders";
            j.FullyQualifiedName = "ElteTro.Configuration.PrivateFolders";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "PrivateFolderDictionary";
            j.FullyQualifiedTypeName = "ElteTro.PrivateFolderDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "GlobalExclusions";
            j.FullyQualifiedName = "ElteTro.Configuration.GlobalExclusions";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "GlobalExclusionCollection";
            j.FullyQualifiedTypeName = "ElteTro.GlobalExclusionCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            // The same member name and type, VirtualServices and ServiceDictionary, appear again
            // in Discovery. Their fully qualified names keep the two entries apart in
            // Static.Objects.
            j.Name = "VirtualServices";
            j.FullyQualifiedName = "ElteTro.Configuration.VirtualServices";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "ServiceDictionary";
            j.FullyQualifiedTypeName = "ElteTro.ServiceDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            // In DiscoverableFile, Path is the Key of DiscoverableFileDictionary, and LocationHint
            // is a free string with an empty default.
            h.Name = "DiscoverableFile";
            h.FullyQualifiedName = "ElteTro.DiscoverableFile";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DiscoverableFile",  "");


            i = new AomAttribute();

            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.DiscoverableFile.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "LocationHint"; 
            i.FullyQualifiedName = "ElteTro.DiscoverableFile.LocationHint";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "DiscoverableFileDictionary";
            h.FullyQualifiedName = "ElteTro.DiscoverableFileDictionary";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = true;
            h.ElemType = "ElteTro.DiscoverableFile";
            h.Key = "Path";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DiscoverableFileDictionary",  "");


            h = new AomClass();

            // DiscoverableApplication is keyed by DisplayName in its dictionary and contains its
            // own file dictionary. Discovery therefore nests application dictionary, then file
            // dictionary, then file.
            h.Name = "DiscoverableApplication";
            h.FullyQualifiedName = "ElteTro.DiscoverableApplication";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DiscoverableApplication",  "");


            i = new AomAttribute();

            i.Name = "DisplayName"; 
            i.FullyQualifiedName = "ElteTro.DiscoverableApplication.DisplayName";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            j = new AomObject();
            j.Name = "Files";
            j.FullyQualifiedName = "ElteTro.DiscoverableApplication.Files";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "DiscoverableFileDictionary";
            j.FullyQualifiedTypeName = "ElteTro.DiscoverableFileDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            h.Name = "DiscoverableApplicationDictionary";
            h.FullyQualifiedName = "ElteTro.DiscoverableApplicationDictionary";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = true;
            h.ElemType = "ElteTro.DiscoverableApplication";
            h.Key = "DisplayName";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DiscoverableApplicationDictionary",  "");


            h = new AomClass();

            // DiscoverableFolder has the same Access member type and default as PrivateFolder, but
            // MarkAsReadOnly in place of Recurse and ReadOnly. Its collection is unkeyed, while
            // PrivateFolderDictionary is keyed by Path.
            h.Name = "DiscoverableFolder";
            h.FullyQualifiedName = "ElteTro.DiscoverableFolder";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DiscoverableFolder",  "");


            i = new AomAttribute();

            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.DiscoverableFolder.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "MarkAsReadOnly"; 
            i.FullyQualifiedName = "ElteTro.DiscoverableFolder.MarkAsReadOnly";
            i.Type = "boolean"; 
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            k = new AomEnum();
            k.Name = "Access";
            k.FullyQualifiedName = "ElteTro.DiscoverableFolder.Access";
            k.FullyQualifiedTypeName = "ElteTro.PrivateFolderAccess";
            // Same compiled default as PrivateFolder.Access, PrivateFolderAccess.ReadOnly, listed
            // as "1" in the schema enumeration.
            k.Value = (int)PrivateFolderAccess.ReadOnly;
            h.Enums.Add(k.Name, k);
            Static.Enums.Add(k.FullyQualifiedName, k);


            h = new AomClass();

            h.Name = "DiscoverableFolderCollection";
            h.FullyQualifiedName = "ElteTro.DiscoverableFolderCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.DiscoverableFolder";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.DiscoverableFolderCollection",  "");


            h = new AomClass();

            // Discovery has no attributes, only three contained objects: applications, folders and
            // services.
            h.Name = "Discovery";
            h.FullyQualifiedName = "ElteTro.Discovery";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Discovery",  "");


            j = new AomObject();
            j.Name = "DiscoverableApplications";
            j.FullyQualifiedName = "ElteTro.Discovery.DiscoverableApplications";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "DiscoverableApplicationDictionary";
            j.FullyQualifiedTypeName = "ElteTro.DiscoverableApplicationDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "DiscoverableFolders";
            j.FullyQualifiedName = "ElteTro.Discovery.DiscoverableFolders";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "DiscoverableFolderCollection";
            j.FullyQualifiedTypeName = "ElteTro.DiscoverableFolderCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "VirtualServices";
            j.FullyQualifiedName = "ElteTro.Discovery.VirtualServices";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "ServiceDictionary";
            j.FullyQualifiedTypeName = "ElteTro.ServiceDictionary";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            // All BuildInformation attributes are strings. Version defaults to "0" rather than to
            // an empty string.
            h.Name = "BuildInformation";
            h.FullyQualifiedName = "ElteTro.BuildInformation";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.BuildInformation",  "");


            i = new AomAttribute();

            i.Name = "Company"; 
            i.FullyQualifiedName = "ElteTro.BuildInformation.Company";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Product"; 
            i.FullyQualifiedName = "ElteTro.BuildInformation.Product";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Version"; 
            i.FullyQualifiedName = "ElteTro.BuildInformation.Version";
            i.Type = "string"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // The WaveStatsFile counters are all uinteger64 with default "0".
            h.Name = "WaveStatsFile";
            h.FullyQualifiedName = "ElteTro.WaveStatsFile";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStatsFile",  "");


            i = new AomAttribute();

            i.Name = "Created"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.Created";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Deleted"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.Deleted";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Renamed"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.Renamed";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "PermissionsChanged"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.PermissionsChanged";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Blocked"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.Blocked";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "TaggedFileCreated"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.TaggedFileCreated";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "TaggedFileOpened"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsFile.TaggedFileOpened";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // WaveStatsRegistryDetails has four uinteger64 counters. WaveStatsRegistry uses this
            // one class for two separate members.
            h.Name = "WaveStatsRegistryDetails";
            h.FullyQualifiedName = "ElteTro.WaveStatsRegistryDetails";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStatsRegistryDetails",  "");


            i = new AomAttribute();

            i.Name = "Created"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsRegistryDetails.Created";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Deleted"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsRegistryDetails.Deleted";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Renamed"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsRegistryDetails.Renamed";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Modified"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsRegistryDetails.Modified";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "WaveStatsRegistry";
            h.FullyQualifiedName = "ElteTro.WaveStatsRegistry";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStatsRegistry",  "");


            j = new AomObject();
            // Keys and Values both have type WaveStatsRegistryDetails. Their fully qualified names
            // differ, "ElteTro.WaveStatsRegistry.Keys" against
            // "ElteTro.WaveStatsRegistry.Values", so both fit in Static.Objects.
            j.Name = "Keys";
            j.FullyQualifiedName = "ElteTro.WaveStatsRegistry.Keys";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsRegistryDetails";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsRegistryDetails";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "Values";
            j.FullyQualifiedName = "ElteTro.WaveStatsRegistry.Values";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsRegistryDetails";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsRegistryDetails";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            // WaveStatsIPC holds ten uinteger64 counters, each with default "0".
            h.Name = "WaveStatsIPC";
            h.FullyQualifiedName = "ElteTro.WaveStatsIPC";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStatsIPC",  "");


            i = new AomAttribute();

            i.Name = "Pipes"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Pipes";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "NamedPipes"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.NamedPipes";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Ports"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Ports";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "SecurePorts"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.SecurePorts";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "MailSlots"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.MailSlots";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Events"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Events";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Sections"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Sections";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Mutants"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Mutants";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Atoms"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Atoms";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Semaphores"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsIPC.Semaphores";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // WaveStatsProcesses and WaveStatsKeyLoggers after it are two more counter classes
            // with uinteger64 attributes defaulting to "0".
            h.Name = "WaveStatsProcesses";
            h.FullyQualifiedName = "ElteTro.WaveStatsProcesses";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStatsProcesses",  "");


            i = new AomAttribute();

            i.Name = "Running"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsProcesses.Running";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "OpenHandles"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsProcesses.OpenHandles";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "WaveStatsKeyLoggers";
            h.FullyQualifiedName = "ElteTro.WaveStatsKeyLoggers";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStatsKeyLoggers",  "");


            i = new AomAttribute();

            i.Name = "KeysAllowed"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsKeyLoggers.KeysAllowed";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "KeysBlocked"; 
            i.FullyQualifiedName = "ElteTro.WaveStatsKeyLoggers.KeysBlocked";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // WaveStats combines one LastResetTimeStamp attribute, uinteger64 with default "0",
            // with five contained statistics objects: files, registry, IPC, processes and key
            // loggers.
            h.Name = "WaveStats";
            h.FullyQualifiedName = "ElteTro.WaveStats";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.WaveStats",  "");


            i = new AomAttribute();

            i.Name = "LastResetTimeStamp"; 
            i.FullyQualifiedName = "ElteTro.WaveStats.LastResetTimeStamp";
            i.Type = "uinteger64"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            j = new AomObject();
            j.Name = "Files";
            j.FullyQualifiedName = "ElteTro.WaveStats.Files";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsFile";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsFile";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "Registry";
            j.FullyQualifiedName = "ElteTro.WaveStats.Registry";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsRegistry";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsRegistry";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "IPC";
            j.FullyQualifiedName = "ElteTro.WaveStats.IPC";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsIPC";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsIPC";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "Processes";
            j.FullyQualifiedName = "ElteTro.WaveStats.Processes";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsProcesses";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsProcesses";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "KeyLoggers";
            j.FullyQualifiedName = "ElteTro.WaveStats.KeyLoggers";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStatsKeyLoggers";
            j.FullyQualifiedTypeName = "ElteTro.WaveStatsKeyLoggers";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            h = new AomClass();

            // RunningProcess pairs a uinteger32 PID with an ImageFilename string. These are
            // gathered in the unkeyed RunningProcessCollection.
            h.Name = "RunningProcess";
            h.FullyQualifiedName = "ElteTro.RunningProcess";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.RunningProcess",  "");


            i = new AomAttribute();

            i.Name = "PID"; 
            i.FullyQualifiedName = "ElteTro.RunningProcess.PID";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "ImageFilename"; 
            i.FullyQualifiedName = "ElteTro.RunningProcess.ImageFilename";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "RunningProcessCollection";
            h.FullyQualifiedName = "ElteTro.RunningProcessCollection";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = true;
            h.IsKeyedCollection = false;
            h.ElemType = "ElteTro.RunningProcess";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.RunningProcessCollection",  "");


            h = new AomClass();

            // Runtime is the only class in the schema with methods. It also holds the
            // VirtualizationEnabledStatus flag, the running-process collection and the statistics
            // tree.
            h.Name = "Runtime";
            h.FullyQualifiedName = "ElteTro.Runtime";
            h.ParentNamespaceName = "ElteTro";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "";
            h.ExtendsClassName = "";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Runtime",  "");


            i = new AomAttribute();

            i.Name = "VirtualizationEnabledStatus"; 
            i.FullyQualifiedName = "ElteTro.Runtime.VirtualizationEnabledStatus";
            i.Type = "boolean"; 
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            j = new AomObject();
            j.Name = "RunningProcesses";
            j.FullyQualifiedName = "ElteTro.Runtime.RunningProcesses";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "RunningProcessCollection";
            j.FullyQualifiedTypeName = "ElteTro.RunningProcessCollection";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            j = new AomObject();
            j.Name = "Stats";
            j.FullyQualifiedName = "ElteTro.Runtime.Stats";
            j.TypeNamespaceName = "ElteTro";
            j.TypeName = "WaveStats";
            j.FullyQualifiedTypeName = "ElteTro.WaveStats";
            h.Objects.Add(j.Name, j);
            Static.Objects.Add(j.FullyQualifiedName, j);

            // Method blocks follow this pattern: create the method, register it in h.Methods and
            // Static.Methods, then add parameters while m still refers to it. No return type is
            // set on any method here.
            m = new AomMethod();
            m.Name = "LaunchProcess";
            m.FullyQualifiedName = "ElteTro.Runtime.LaunchProcess";
            h.Methods.Add(m.Name, m);
            Static.Methods.Add(m.FullyQualifiedName, m);

            n = new AomParameter();
            n.Name = "ApplicationPath";
            // Each parameter carries both a .NET type name and a schema type name; for
            // ApplicationPath these are "String" and "string".
            n.DotNetType = "String";
            n.AomType = "string";
            // Each parameter is stored twice: in the Parameters table keyed by name, and in
            // ParameterList, which records names in the order they are added. For LaunchProcess
            // that order is ApplicationPath, then Restricted.
            m.Parameters.Add(n.Name, n); m.ParameterList.Add(n.Name);

            n = new AomParameter();
            n.Name = "Restricted";
            n.DotNetType = "System.Enum";
            n.AomType = "boolean";
            m.Parameters.Add(n.Name, n); m.ParameterList.Add(n.Name);

            m = new AomMethod();
            // LaunchProcessNative takes only ApplicationPath, with no Restricted parameter.
            m.Name = "LaunchProcessNative";
            m.FullyQualifiedName = "ElteTro.Runtime.LaunchProcessNative";
            h.Methods.Add(m.Name, m);
            Static.Methods.Add(m.FullyQualifiedName, m);

            n = new AomParameter();
            n.Name = "ApplicationPath";
            n.DotNetType = "String";
            n.AomType = "string";
            m.Parameters.Add(n.Name, n); m.ParameterList.Add(n.Name);

            m = new AomMethod();
            m.Name = "SetUIProcess";
            m.FullyQualifiedName = "ElteTro.Runtime.SetUIProcess";
            h.Methods.Add(m.Name, m);
            Static.Methods.Add(m.FullyQualifiedName, m);

            n = new AomParameter();
            n.Name = "ProcessIdentifier";
            // ProcessIdentifier is UInt32 on the .NET side and uinteger32 in the schema, the same
            // width as RunningProcess.PID and SetUIProcessTask.PID.
            n.DotNetType = "UInt32";
            n.AomType = "uinteger32";
            m.Parameters.Add(n.Name, n); m.ParameterList.Add(n.Name);

            m = new AomMethod();
            // ResetStats and ResetAllSandboxes take no parameters, so their Parameters table and
            // ParameterList both stay empty.
            m.Name = "ResetStats";
            m.FullyQualifiedName = "ElteTro.Runtime.ResetStats";
            h.Methods.Add(m.Name, m);
            Static.Methods.Add(m.FullyQualifiedName, m);

            m = new AomMethod();
            m.Name = "ResetAllSandboxes";
            m.FullyQualifiedName = "ElteTro.Runtime.ResetAllSandboxes";
            h.Methods.Add(m.Name, m);
            Static.Methods.Add(m.FullyQualifiedName, m);

            m = new AomMethod();
            // SetVirtualizationEnabledStatus takes one boolean parameter, Enabled, matching the
            // type of the Runtime attribute VirtualizationEnabledStatus.
            m.Name = "SetVirtualizationEnabledStatus";
            m.FullyQualifiedName = "ElteTro.Runtime.SetVirtualizationEnabledStatus";
            h.Methods.Add(m.Name, m);
            Static.Methods.Add(m.FullyQualifiedName, m);

            n = new AomParameter();
            n.Name = "Enabled";
            n.DotNetType = "System.Enum";
            n.AomType = "boolean";
            m.Parameters.Add(n.Name, n); m.ParameterList.Add(n.Name);

            // The ElteTro enumerations are added while g still refers to ElteTro and before
            // the Tasks namespace replaces it, just as the Scheduling enumerations close their
            // section.
            l = new AomEnumeration();
            l.Name = "PrivateFolderAccess";
            l.FullyQualifiedName = "ElteTro.PrivateFolderAccess";
            l.Type = AomEnumerationType.AomBits;
            // PrivateFolderAccess runs Full "0", ReadOnly "1", None "2", Virtual "3". ReadOnly at
            // "1" is the identifier named by the Access defaults of PrivateFolder and
            // DiscoverableFolder.
            l.Identifiers.Add("Full", new AomEnumerationIdentifier("Full", "0", "Full"));
            l.Identifiers.Add("ReadOnly", new AomEnumerationIdentifier("ReadOnly", "1", "ReadOnly"));
            l.Identifiers.Add("None", new AomEnumerationIdentifier("None", "2", "None"));
            l.Identifiers.Add("Virtual", new AomEnumerationIdentifier("Virtual", "3", "Virtual"));
            l.Sanitize(", ");
            g.Enumerations.Add(l.Name, l);
            Static.Enumerations.Add(l.FullyQualifiedName, l);
            l = new AomEnumeration();
            l.Name = "GlobalExclusionType";
            l.FullyQualifiedName = "ElteTro.GlobalExclusionType";
            l.Type = AomEnumerationType.AomBits;
            // Two identifiers, KernelObject "0" and DeviceClass "1". The default of
            // GlobalExclusion.ExclusionType is KernelObject.
            l.Identifiers.Add("KernelObject", new AomEnumerationIdentifier("KernelObject", "0", "KernelObject"));
            l.Identifiers.Add("DeviceClass", new AomEnumerationIdentifier("DeviceClass", "1", "DeviceClass"));
            l.Sanitize(", ");
            g.Enumerations.Add(l.Name, l);
            Static.Enumerations.Add(l.FullyQualifiedName, l);

            // The third namespace, a child of ElteTro. Every class in it extends
            // Scheduling.TaskBase, a class from the other root namespace.
            g = new AomNamespace();

            g.Name = "Tasks"; 
            g.ParentNamespaceName = "ElteTro";
            g.FullyQualifiedName = "ElteTro.Tasks";
            Static.Namespaces.Add(g.FullyQualifiedName, g);

            h = new AomClass();

            h.Name = "LaunchProcessTask";
            h.FullyQualifiedName = "ElteTro.Tasks.LaunchProcessTask";
            h.ParentNamespaceName = "ElteTro.Tasks";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            // Inheritance across namespaces: ExtendsNamespaceName is "Scheduling" while the class
            // lives in "ElteTro.Tasks", and the inheritance entry joins them as
            // "Scheduling.TaskBase".
            h.ExtendsNamespaceName = "Scheduling";
            h.ExtendsClassName = "TaskBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Tasks.LaunchProcessTask",  "Scheduling.TaskBase");


            i = new AomAttribute();

            // Path and Restricted have the same schema types as the parameters of
            // Runtime.LaunchProcess, string and boolean. Restricted defaults to "true".
            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.Tasks.LaunchProcessTask.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            i = new AomAttribute();

            i.Name = "Restricted"; 
            i.FullyQualifiedName = "ElteTro.Tasks.LaunchProcessTask.Restricted";
            i.Type = "boolean"; 
            i.Default = "true";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // LaunchProcessNativeTask declares only Path, in line with LaunchProcessNative's
            // single parameter.
            h.Name = "LaunchProcessNativeTask";
            h.FullyQualifiedName = "ElteTro.Tasks.LaunchProcessNativeTask";
            h.ParentNamespaceName = "ElteTro.Tasks";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "Scheduling";
            h.ExtendsClassName = "TaskBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Tasks.LaunchProcessNativeTask",  "Scheduling.TaskBase");


            i = new AomAttribute();

            i.Name = "Path"; 
            i.FullyQualifiedName = "ElteTro.Tasks.LaunchProcessNativeTask.Path";
            i.Type = "string"; 
            i.Default = "";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            h.Name = "SetUIProcessTask";
            h.FullyQualifiedName = "ElteTro.Tasks.SetUIProcessTask";
            h.ParentNamespaceName = "ElteTro.Tasks";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "Scheduling";
            h.ExtendsClassName = "TaskBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Tasks.SetUIProcessTask",  "Scheduling.TaskBase");


            i = new AomAttribute();

            // PID is uinteger32, the same schema type as the ProcessIdentifier parameter of
            // Runtime.SetUIProcess.
            i.Name = "PID"; 
            i.FullyQualifiedName = "ElteTro.Tasks.SetUIProcessTask.PID";
            i.Type = "uinteger32"; 
            i.Default = "0";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            h = new AomClass();

            // ResetStatsTask and ResetAllSandboxesTask declare no attributes and add nothing
            // beyond their base, TaskBase.
            h.Name = "ResetStatsTask";
            h.FullyQualifiedName = "ElteTro.Tasks.ResetStatsTask";
            h.ParentNamespaceName = "ElteTro.Tasks";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "Scheduling";
            h.ExtendsClassName = "TaskBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Tasks.ResetStatsTask",  "Scheduling.TaskBase");


            h = new AomClass();

            h.Name = "ResetAllSandboxesTask";
            h.FullyQualifiedName = "ElteTro.Tasks.ResetAllSandboxesTask";
            h.ParentNamespaceName = "ElteTro.Tasks";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "Scheduling";
            h.ExtendsClassName = "TaskBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Tasks.ResetAllSandboxesTask",  "Scheduling.TaskBase");


            h = new AomClass();

            h.Name = "SetVirtualizationEnabledStatusTask";
            h.FullyQualifiedName = "ElteTro.Tasks.SetVirtualizationEnabledStatusTask";
            h.ParentNamespaceName = "ElteTro.Tasks";
            h.IsCollection = false;
            h.IsKeyedCollection = false;
            h.ElemType = "";
            h.Key = "";
            h.ExtendsNamespaceName = "Scheduling";
            h.ExtendsClassName = "TaskBase";
            g.Classes.Add(h.Name, h);
            Static.Classes.Add(h.FullyQualifiedName, h);
            Static.Inheritance.Add("ElteTro.Tasks.SetVirtualizationEnabledStatusTask",  "Scheduling.TaskBase");


            i = new AomAttribute();

            // Enabled is boolean with default "false", the same default as
            // Runtime.VirtualizationEnabledStatus. The inheritance lists are built right after
            // this last block, once every class and its inheritance entry exist.
            i.Name = "Enabled"; 
            i.FullyQualifiedName = "ElteTro.Tasks.SetVirtualizationEnabledStatusTask.Enabled";
            i.Type = "boolean"; 
            i.Default = "false";
            i.Sanitize();
            h.Attributes.Add(i.Name, i);
            Static.Attributes.Add(i.FullyQualifiedName, i);

            // Build the inheritance lists

            BuildInheritanceLists();
        }
        

        /// <summary>
        /// Create an instance of a type given the DOTNET classname.
        /// </summary>
        /// <returns>The created object</returns>
        public override AomObjectBase ManufactureInstance(string className)
        {
            // A null name throws at once. An empty name is not rejected and goes on to the lookup.
            if (className == null)
            {
                throw new System.ArgumentNullException("className");
            }

            System.Text.StringBuilder sb = new System.Text.StringBuilder("");
            // The lookup string is the class name with a single dot in front, so "Runtime" becomes
            // ".Runtime".
            sb.AppendFormat(".{0}", className);

            // Type.GetType with a name that has no assembly part searches only the calling
            // assembly and mscorlib. For the single-string overload, a type not found there gives
            // null rather than an exception.
            System.Type cl = System.Type.GetType(sb.ToString());
            if (cl == null)
            {
                // No type was found, so the method returns null and throws nothing. Callers must
                // check the result.
                return null;
            }

            object o;
            // The type's member named ManufactureInstance is invoked by reflection with no target
            // and no arguments, so it has to be a static method with no parameters. If no such
            // method exists, the reflection call throws instead of returning null, and an
            // exception raised inside the invoked method arrives wrapped in a
            // TargetInvocationException.
            o = cl.InvokeMember("ManufactureInstance",
                System.Reflection.BindingFlags.InvokeMethod,
                null,
                null,
                null);

            // The as-cast gives null when the returned object is not an AomObjectBase. So null
            // comes back both for an unknown name and for a factory that returns some other type.
            return (o as AomObjectBase);
        }
    }

}
