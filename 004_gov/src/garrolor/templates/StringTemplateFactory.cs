using System;
using System.Collections;
using System.IO;
using System.Configuration;

using Antlr.StringTemplate;
using Antlr.StringTemplate.Language;

using Spring.Core.IO;
using Spring.Objects.Factory;

using log4net;
namespace veldania.med.garrolor.templates {
    /// <summary>
    /// Summary description for StringTemplateFactory.
    /// </summary>
    public class StringTemplateFactory : IFactoryObject, IStringTemplateErrorListener {
        public StringTemplateFactory() {
            logger = LogManager.GetLogger(typeof(StringTemplateFactory));
        }

        #region IStringTemplateErrorListener Members

        public virtual void Error(string msg, Exception e) {
            this.logger.Error(msg, e);
        }

        #endregion

        /// <summary>
        /// Injects the appSettings dictionary into the given template
        /// </summary>
        /// <remarks>
        /// Call this somewhere so that stringTemplate objects can have
        /// an appSettings variable injected into the attributes, allowing
        /// the appSetting dictionary to be accessed from within the stringTemplates.
        /// </remarks>
        public static void applyAppSettings(StringTemplate template) {
            template.SetAttribute("appSettings", ConfigurationManager.AppSettings);
        }

        #region IFactoryObject Members

        public virtual bool IsSingleton {
            get {
                return true;
            }
        }

        public virtual System.Type ObjectType {
            get {
                return typeof(StringTemplateGroup);
            }
        }

        public virtual object GetObject() {
            // The lock makes concurrent first calls build only one group; every later call returns
            // the cached instance, matching IsSingleton.
            lock (lockObject) {
                if (this.group != null) {
                    return this.group;
                }
                // A group file takes precedence; TemplatePath and preloading are used only when
                // GroupFileName is unset.
                if (this.groupFileNm == null) {
                    // try to point to directory with relative path
                    string fullPath = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                        this.tempPath);
                    this.group = new StringTemplateGroup(this.grpName, fullPath);
                    // Must follow the assignment above, since preloadAllTemplates queries
                    // this.group.
                    this.preloadAllTemplates(fullPath);
                }
                else {
                    StreamReader groupReader = new StreamReader(
                        Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory,
                        this.groupFileNm));
                    // Passing this sends parse errors and warnings to the log through Error and
                    // Warning; the check for 'final' below is what stops a badly read file.
                    this.group = new StringTemplateGroup(groupReader, this);

                    // ensure can find final
                    if (!this.group.IsDefinedInThisGroup("final")) {
                        throw new ArgumentException("'final' template missing; either the template group" +
                            " file was not read properly or the " +
                            "'final' template is missing");
                    }
                }
                // Renderers apply to both kinds of group; their keys were already turned into
                // Types by maybeSetupKeys.
                if (this.rendererMap != null) {
                    this.group.AttributeRenderers = this.rendererMap;
                }
                return this.group;
            }
        }
        #endregion
        public virtual void maybeSetupKeys() {
            if (this.rendererMap != null) {
                // Keys are copied first because entries are removed and re-added inside the loop,
                // which would break enumeration of the live key collection.
                IList nameList = new ArrayList(this.rendererMap.Keys);
                for (int i = 0; i < nameList.Count; i++) {
                    if (nameList[i] is string) {
                        object obj = this.rendererMap[nameList[i]];
                        this.rendererMap.Remove(nameList[i]);
                        // Type.GetType returns null for a name it cannot resolve, so types outside
                        // the calling assembly and mscorlib need an assembly-qualified name.
                        Type type = System.Type.GetType((string)nameList[i]);
                        this.rendererMap.Add(type, obj);
                    }
                }
            }
        }

        public virtual void preloadAllTemplates(string fullPath) {
            // Only .st files directly in the directory are listed; subdirectories are not
            // searched.
            string[] templateFiles = Directory.GetFiles(fullPath, "*.st");
            if (templateFiles != null) {
                bool isDebug = logger.IsDebugEnabled;
                for (int i = 0; i < templateFiles.Length; i++) {
                    // The template name is the file name without extension, e.g. "c:\t\header.st"
                    // gives "header"; the index check skips names whose only dot is in the
                    // directory part.
                    int slashInd = templateFiles[i].LastIndexOf(Path.DirectorySeparatorChar);
                    int dotInd = templateFiles[i].LastIndexOf('.');
                    if (slashInd < dotInd) {
                        // A false result is only logged at debug level and never stops the loop.
                        bool result = group.IsDefined(templateFiles[i].Substring(slashInd + 1, dotInd - slashInd - 1));
                        if (isDebug && !result)
                            logger.Debug("pre-load of template '" + templateFiles[i] + "' failed");
                    }
                }
            }
        }

        #region IStringTemplateErrorListener Members

        public virtual void Warning(string msg) {
            if (this.logger.IsWarnEnabled) {
                this.logger.Warn(msg);
            }
        }

        #endregion

        #region member vars
        protected StringTemplateGroup group;
        protected string groupFileNm;
        protected string grpName;
        protected ILog logger;
        protected object lockObject = new object();
        protected IDictionary rendererMap;
        protected int refreshInt = -1;
        protected string tempPath;
        #endregion

        #region accessors
        /// <summary>
        /// Where to look for the group file, which defines all (most) of
        /// the templates the application will use.  If this property is set,
        /// the TemplatePath property is ignored.
        /// </summary>
        public virtual string GroupFileName {
            set {
                this.groupFileNm = value;
            }
        }
        public virtual string GroupName {
            set {
                this.grpName = value;
            }
        }
        /// <summary>
        /// (NOT USED) hint for stringTemplateGroup about how often to refresh
        /// </summary>
        public virtual int RefreshInterval {
            set {
                this.refreshInt = value;
            }
        }
        public virtual IDictionary Renderers {
            set {
                // Key conversion happens here, at configuration time, before any GetObject call.
                this.rendererMap = value;
                maybeSetupKeys();
            }
        }
        /// <summary>
        /// Where to find all templates.  If GroupFileName is set, this
        /// value is not used.
        /// </summary>
        public virtual string TemplatePath {
            set {
                this.tempPath = value;
            }
        }
        #endregion
    }
}
