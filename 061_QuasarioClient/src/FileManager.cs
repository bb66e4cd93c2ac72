/*
 * Holds the program's file and path handling. Static fields fix the folder layout under the
 * executable directory and the user's application data and personal folders, and the static
 * constructor creates the user-side folders before any member runs. Instance methods load and save
 * images from local folders, over HTTP, or on the controller. Most controller methods build UNC
 * paths of the form \\<IP address>\..., and several switch to local folders under StartupPath when
 * C4System.Instance.Controller.Emulated is set. Drivers are created from assemblies by reflection.
 * A composer certificate and its CA are validated lazily from AppDataPath, after the embedded CA
 * files are written there. Failures are mostly logged or shown in a message box rather than
 * thrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.Reflection;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Quasario.Designer.Interfaces;
using log4net;

namespace Quasario.Client
{

  
  
  
  public class FileManager
  {
    
    private static readonly ILog log = LogManager.GetLogger(
      MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Password that ReloadCertificates uses to open composer.p12.
    /// </summary>
    public const string KeyPassword = "<key-password>";
    /// <summary>
    /// Directory of the running executable, used as the base for every install-side path below and
    /// for the emulated controller's media folders.
    /// </summary>
    public static readonly string StartupPath =
      Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
    
    public static readonly string AppDataPath =
      Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
        "Quasario\\Composer");
    
    public static readonly string LogFilePath =
      Path.Combine(
      Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
      "Quasario\\logs");

    public static readonly string PersonalPath =
      Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Quasario");

    public static readonly string ConfigDataLocation = 
      Path.Combine(StartupPath, "drivers\\virtual");

    public static readonly string UserConfigDataLocation = 
      Path.Combine(PersonalPath, "Drivers");

    public static readonly string DefaultProjectLocation =
      Path.Combine(PersonalPath, "Projects");

    public static readonly string ControllerLocation =
      StartupPath;

    public static readonly string ImagesLocation =
      Path.Combine(StartupPath, "Images");

    public static readonly string DriversLocation =
      Path.Combine(StartupPath, "drivers\\control");

    public static readonly string SystemAgentsLocation = 
      Path.Combine(StartupPath, "agents");

    /// <summary>
    /// Replaced as a whole by LoadProjectInfoDefinitions and handed out only through the
    /// ProjectInfo property.
    /// </summary>
    private ProjectInfo                 m_projectInfo = new ProjectInfo();

    /// <summary>
    /// Embedded fallback image returned by LoadImage. It is static, so each construction of a
    /// FileManager replaces the image every instance sees.
    /// </summary>
    private static System.Drawing.Image                     s_c4Image;
    
    /// <summary>
    /// Cache for CaCert and ComposerCert. Both stay null until ReloadCertificates accepts a
    /// matching pair, and they are always set together.
    /// </summary>
    private static X509Certificate2     m_caCert = null;
    private static X509Certificate2     m_composerCert = null;


    internal FileManager()
    {
      // Loads the embedded GIF and copies it into a new Bitmap, so the cached image does not
      // depend on the resource stream that is closed afterwards.
      Stream imageStream = GetType().Assembly.GetManifestResourceStream("Quasario.Client.C4.gif");
      using (Bitmap loaded = new Bitmap(imageStream))
      {
        s_c4Image = new Bitmap(loaded);
      }
      imageStream.Close();
    }


    /// <summary>
    /// Static field initializers run before this body, so the paths used here are already computed.
    /// LogFilePath is not created here.
    /// </summary>
    static FileManager()
    {
      // all directories must exist
      Directory.CreateDirectory(AppDataPath);
      Directory.CreateDirectory(UserConfigDataLocation);
      Directory.CreateDirectory(DefaultProjectLocation);
    }

    /// <summary>
    /// Rebuilds the project info from scratch. Every top-level *.pinfo file in StartupPath is
    /// parsed, and each one whose root is a project_info element is merged in with Combine. Files
    /// with another root are skipped.
    /// </summary>
    internal void LoadProjectInfoDefinitions()
    {
      m_projectInfo = new ProjectInfo();

      // withExtension is true so that each returned name, combined with StartupPath on the next
      // lines, gives back the file's full path.
      ArrayList files = GetAllFilesInDirectory(StartupPath, "*.pinfo", true);
      foreach (string filename in files)
      {
        XmlDocument doc = new XmlDocument();
        doc.Load(new FileInfo(Path.Combine(StartupPath, filename)).OpenRead());
        XmlNode pinfo = doc.SelectSingleNode("project_info");
        if (pinfo != null)
        {
          m_projectInfo.Combine(new ProjectInfo(pinfo));
        }
      }
    }

    public ProjectInfo ProjectInfo
    {
      get
      {
        // Returns a newly constructed ProjectInfo on each call rather than the held field.
        return new ProjectInfo(m_projectInfo);
      }
    }

    public bool CheckIfUrl(string path)
    {
      if (!String.IsNullOrEmpty(path) && path.StartsWith("http://"))
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    public System.Drawing.Image LoadImageFromUrl(string httpUrl)
    {
      System.Drawing.Image image = null;
      if (CheckIfUrl(httpUrl))
      {
        try
        {
          HttpWebRequest HttpWReq = (HttpWebRequest)WebRequest.Create(httpUrl);

          // Allows 5 seconds to obtain the response and 20 seconds for each read of the body.
          HttpWReq.Timeout = 5000;
          HttpWReq.ReadWriteTimeout = 20000;

          using (WebResponse wresp = HttpWReq.GetResponse())
          using (System.IO.Stream fs = wresp.GetResponseStream())
          using (System.Drawing.Image loaded = System.Drawing.Image.FromStream(fs))
          {
            // GDI+ images read from a stream need that stream for their lifetime. Copying into a
            // new Bitmap lets the response and stream be disposed here.
            image = new Bitmap(loaded);
          }
        }
        catch (Exception ex)
        {
          log.Error("Load Image Failed", ex);
        }
      }
      return image;
    }
    public System.Drawing.Image LoadImage(string relativePath)
    {
      Stream fileStream = null;
      System.Drawing.Image image = null;
      try
      {
        if (!String.IsNullOrEmpty(relativePath))
        {
          if (CheckIfUrl(relativePath))
          {
            image = LoadImageFromUrl(relativePath);
          }
          else
          {
            // An absolute relativePath makes Path.Combine return it unchanged, so files outside
            // ImagesLocation can also be loaded.
            string fullPath = Path.Combine(ImagesLocation, relativePath);
            fileStream = new FileStream(fullPath, FileMode.Open, FileAccess.Read);

            if (fileStream != null)
            {
              using (Bitmap loaded = new Bitmap(fileStream))
              {
                // Copied so that the file stream can be closed in the finally block without
                // invalidating the returned image.
                image = new Bitmap(loaded);
              }
            }
          }
        }
      }
      catch (Exception ex)
      {
        log.Error("Load Image Failed", ex);
      }
      finally
      {
        if (image == null)
        {
          // On an empty path, an unreadable file or a failed download, the embedded CALDAREX image
          // is returned instead of null.
          image = s_c4Image;
        }

        if (fileStream != null)
        {
          fileStream.Close();
          fileStream.Dispose();
        }
      }

      return image;
    }

    /// <summary>
    /// Does nothing for an emulated controller. A missing file is ignored, but errors while
    /// deleting are not caught.
    /// </summary>
    public void DeleteFileOnController(string sDirectory, string sFileName)
    {
      if (C4System.Instance.Controller.Emulated)
        return;

      string sFullFilePath = string.Format("\\\\{0}\\{1}\\{2}", C4System.Instance.Controller.IPAddress, sDirectory, sFileName);
      FileInfo file = new FileInfo(sFullFilePath);
      if (file.Exists)
      {
        // Clears the read-only attribute first, because deleting a read-only file throws.
        file.IsReadOnly = false;
        file.Delete();
      }
    }

    /// <summary>
    /// Sums the sizes of the files matching the filter directly in the directory, without
    /// subdirectories. Two matches of 100 and 250 bytes give 350. A missing directory gives 0.
    /// </summary>
    public long GetDirectorySize(string sDirectory, string sFileFilter)
    {
      long totalFileSize = 0;
      if (Directory.Exists(sDirectory))
      {
        string[] files = Directory.GetFiles(sDirectory, sFileFilter, SearchOption.TopDirectoryOnly);
        foreach (string file in files)
        {
          FileInfo fi = new FileInfo(file);
          totalFileSize += fi.Length;
        }
      }
      return totalFileSize;
    }

    public ArrayList GetAllFilesInDirectory(string sDirectory, string sFileFilter)
    {
      return GetAllFilesInDirectory(sDirectory, sFileFilter, false);
    }

    /// <summary>
    /// Returns bare file names, not paths, optionally without their extension. A missing directory
    /// gives an empty list with no log entry. An IOException is logged and also gives an empty
    /// list, while other exceptions such as access denial propagate.
    /// </summary>
    public ArrayList GetAllFilesInDirectory(string sDirectory, string sFileFilter, bool withExtension)
    {
      try
      {
        ArrayList allFiles = new ArrayList();
        if (Directory.Exists(sDirectory))
        {
          string[] files = Directory.GetFiles(sDirectory, sFileFilter, SearchOption.TopDirectoryOnly);
          foreach (string file in files)
          {
            if (withExtension)
            {
              allFiles.Add(Path.GetFileName(file));
            }
            else
            {
              allFiles.Add(Path.GetFileNameWithoutExtension(file));
            }
          }
        }
        return allFiles;
      }
      catch (IOException ioex)
      {
        log.Error("Error getting files. Directory=" + sDirectory + ", filter=" + sFileFilter + ", ext=" + withExtension, ioex);
        return new ArrayList();
      }
    }

    /// <summary>
    /// Does nothing for an emulated controller. Any failure is shown in an error message box and
    /// not rethrown, so callers cannot tell whether the copy happened.
    /// </summary>
    public void CopyFileToController(string sControllerDirectory, string sFileDirectory, string sFileName)
    {
      if (C4System.Instance.Controller.Emulated)
        return;

      try
      {
        string sControllerBaseDir = string.Format("\\\\{0}\\{1}", C4System.Instance.Controller.IPAddress, sControllerDirectory);
        // we don't always want to mess with the file names, but when on windows,
        // phony file names cause problems, so we make sure our file extensions are lower
        // case for the controller
        string newFileName = sFileName;
        // Only the text from the last dot onward is lowercased: "Photo.JPG" becomes "Photo.jpg",
        // "a.Tar.GZ" becomes "a.Tar.gz", and a name without a dot is unchanged.
        int dotIndex = sFileName.LastIndexOf('.');
        if (dotIndex >= 0)
        {
          string sFirstPart = sFileName.Substring(0, dotIndex);
          string sSecondPart = sFileName.Substring(dotIndex);
          newFileName = sFirstPart + sSecondPart.ToLower();
        }

        string sControllerFullFilePath = string.Format("{0}\\{1}", sControllerBaseDir, newFileName);
        // The local file keeps its original name; only the destination name uses the lowered
        // extension.
        string sLocalFullFilePath = string.Format("{0}\\{1}", sFileDirectory, sFileName);

        if (!Directory.Exists(sControllerBaseDir))
        {
          Directory.CreateDirectory(sControllerBaseDir);
        }

        // Overwrites an existing file of the same name on the controller.
        File.Copy(sLocalFullFilePath, sControllerFullFilePath, true);
      }
      catch (Exception ex)
      {
        C4System.Instance.ShowMessageBox(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
      }
    }

    /// <summary>
    /// A missing file returns null silently. Other failures are logged and also return null. The
    /// image is copied into a Bitmap so that the file is released when the using block ends.
    /// </summary>
    private Image LoadImageFromFile(string path)
    {
      Image screenImage = null;
      try
      {
        using(FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
        {
          Image image = Image.FromStream(fileStream);
          screenImage = new Bitmap(image);
        }
      }
      catch(FileNotFoundException)
      {
      }
      catch (Exception ex)
      {
        log.Error("Load Image Failed", ex);
      }
      return screenImage;
    }

    /// <summary>
    /// The path is used exactly as given, with no controller address or Emulated check applied.
    /// </summary>
    public Image LoadPhotoOnController(string path, string filename)
    {
      return LoadImageFromFile(Path.Combine(path, filename));
    }

    /// <summary>
    /// A URL file name is downloaded and subDirectory is ignored. Otherwise the file is read from
    /// media\images\&lt;subDirectory&gt; under StartupPath when emulated, or on the controller's
    /// share.
    /// </summary>
    public Image LoadImageOnController(string subDirectory, string filename)
    {
      string sLocalImagePath = null;
      if ( CheckIfUrl(filename) )
      {
        return LoadImageFromUrl(filename);
      }
      else if (C4System.Instance.Controller.Emulated)
      {
        sLocalImagePath = string.Format("{0}\\media\\images\\{1}\\{2}", StartupPath, subDirectory, filename);
      }
      else
      {
        sLocalImagePath = string.Format("\\\\{0}\\media\\images\\{1}\\{2}", C4System.Instance.Controller.IPAddress, subDirectory, filename);
      }
      return LoadImageFromFile(sLocalImagePath);
    }

    /// <summary>
    /// Same path rule as LoadImageOnController, but for media\announcements and without URL
    /// handling.
    /// </summary>
    public Image LoadAnnouncementImageOnController(string filename)
    {
      string sLocalImagePath = null;
      if (C4System.Instance.Controller.Emulated)
      {
        sLocalImagePath = string.Format("{0}\\media\\announcements\\{1}", StartupPath, filename);
      }
      else
      {
        sLocalImagePath = string.Format("\\\\{0}\\media\\announcements\\{1}", C4System.Instance.Controller.IPAddress, filename);
      }
      return LoadImageFromFile(sLocalImagePath);
    }

    public string GetMediaPath()
    {
      string sPath = null;
      if (C4System.Instance.Controller.Emulated)
      {
        sPath = string.Format("{0}\\media", StartupPath);
      }
      else
      {
        sPath = string.Format("\\\\{0}\\media", C4System.Instance.Controller.IPAddress);
      }
      return sPath;
    }

    public string GetMediaImagesPath()
    {
      return Path.Combine(GetMediaPath(), "images");
    }

    /// <summary>
    /// When emulated, mm.db sits directly in StartupPath rather than in a db subfolder as on the
    /// controller.
    /// </summary>
    public string GetMediaDatabasePath()
    {
      string sPath = null;
      if (C4System.Instance.Controller.Emulated)
      {
        sPath = string.Format("{0}\\mm.db", StartupPath);
      }
      else
      {
        sPath = string.Format("\\\\{0}\\db\\mm.db", C4System.Instance.Controller.IPAddress);
      }
      return sPath;
    }

    public bool CopyDirectoryToController(string source, string relativePath)
    {
      return CopyDirectoryToController(source, relativePath, false);
    }

    /// <summary>
    /// The whole operation is handed to ShellFileOperation, and its result is returned. An
    /// exception is shown in a message box and gives false.
    /// </summary>
    public bool CopyDirectoryToController(string source, string relativePath, bool noConfirmation)
    {
      try
      {
        ShellFileOperation fileOp = new ShellFileOperation();

        string[] sourceFiles = new string[1];
        string[] destFiles = new string[1];

        // A drive root such as "D:\" becomes "D:\*.*" so that the drive's contents are selected.
        if (source.EndsWith(":\\"))
        {
          sourceFiles[0] = source + "*.*";
        }
        else
        {
          sourceFiles[0] = source;
        }

        // Unlike most controller methods, this one does not check Emulated and always targets the
        // controller's share by IP address.
        // Joined with a backslash: Mono takes \\server/share (the separator Path.Combine puts there) for no UNC path.
        destFiles[0] = string.Format("\\\\{0}\\{1}", C4System.Instance.Controller.IPAddress, relativePath);

        if (! Directory.Exists(destFiles[0]))
        {
          Directory.CreateDirectory(destFiles[0]);
        }

        // The source folder's own name is appended. "C:\Photos" with relativePath "media" goes to
        // \\<IP>\media\Photos. For a drive root, GetFileName returns an empty string, so the
        // contents land directly in \\<IP>\media.
        destFiles[0] = Path.Combine(destFiles[0], Path.GetFileName(source));

        fileOp.Operation = ShellFileOperation.FileOperations.FO_COPY;
        fileOp.SourceFiles = sourceFiles;
        fileOp.DestFiles = destFiles;       
        fileOp.ProgressTitle = "Copying files to Media Controller";
        if (noConfirmation == true)
        {
          // Adds the no-confirmation flag to whatever flags are already set, rather than replacing
          // them.
          fileOp.OperationFlags |= ShellFileOperation.ShellFileOperationFlags.FOF_NOCONFIRMATION;
        }
        
        return fileOp.DoOperation();
      }
      catch (Exception ex)
      {
        C4System.Instance.ShowMessageBox(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
      }
      return false;
    }

    /// <summary>
    /// Always writes to the controller's share, even when emulated. A null image does nothing, and
    /// the folder is created only when there is an image to save. Failures are logged.
    /// </summary>
    internal void SaveImageOnController(string subDirectory, string filename, System.Drawing.Image image, Size size)
    {
      string sControllerDir = string.Format("\\\\{0}\\media\\images\\{1}", C4System.Instance.Controller.IPAddress, subDirectory);

      try
      {
        if (image != null)
        {
          if (!Directory.Exists(sControllerDir))
          {
            Directory.CreateDirectory(sControllerDir);
          }

          // A non-empty size stretches the image to exactly that width and height, without keeping
          // its aspect ratio.
          if (size != Size.Empty)
          {
            using (System.Drawing.Image scaledImage = new Bitmap(size.Width, size.Height))
            using (Graphics graphics = Graphics.FromImage(scaledImage))
            {
              graphics.SmoothingMode = SmoothingMode.HighQuality;
              graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
              graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
              Rectangle rect = new Rectangle(0, 0, size.Width, size.Height);
              graphics.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);
              // Always saved as JPEG, whatever extension the file name carries.
              scaledImage.Save(Path.Combine(sControllerDir, filename), System.Drawing.Imaging.ImageFormat.Jpeg);
            }
          }
          else
          {
            image.Save(Path.Combine(sControllerDir, filename), System.Drawing.Imaging.ImageFormat.Jpeg);
          }
        }
      }
      catch (Exception ex)
      {
        log.Error(string.Format("Error saving image on controller at: {0}", sControllerDir), ex);
      }
    }

    /// <summary>
    /// The path is taken relative to ImagesLocation, and any missing parent folders are created. A
    /// null image does nothing, and failures are logged.
    /// </summary>
    public void SaveImage(System.Drawing.Image image, string path)
    {
      if (image != null)
      {
        try
        {
          string fullPath = Path.Combine(ImagesLocation, path);
          Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
          image.Save(fullPath);
        }
        catch (Exception ex)
        {
          log.Error("Save Image Failed", ex);
        }
      }
    }

    /// <summary>
    /// Saves a JPEG into path/filename, created if needed. With Size.Empty, the image is written at
    /// its own size. Otherwise it is scaled to size, optionally keeping its aspect ratio and
    /// padding to the full size. A null image does nothing, and failures are logged.
    /// </summary>
    public void SaveScaleImage(System.Drawing.Image image, Size size, string path, string filename, bool maintainAspectRatio, bool letterbox, bool useGrayLetterbox)
    {
      try
      {
        if (image != null)
        {
          if (!Directory.Exists(path))
          {
            Directory.CreateDirectory(path);
          }

          if (size != Size.Empty)
          {
            int destHeight = 0;
            int destWidth = 0;
            int destLeft = 0;
            int destTop = 0;

            if (maintainAspectRatio)
            {
              // The larger ratio picks the side that must fit exactly. For an 800x600 image into
              // 400x400, wRatio is 2 and hRatio is 1.5, so the width becomes 400 and the height
              // becomes 600*400/800 = 300.
              double wRatio = (double)image.Width /(double) size.Width;
              double hRatio = (double)image.Height / (double)size.Height;
              
              if (wRatio >= hRatio)
              {
                destHeight = image.Height * size.Width / image.Width;
                destWidth = size.Width;
                if (letterbox)
                {
                  // Centers the shorter result: (400 - 300) / 2 = 50 pixels at the top and the
                  // bottom. Integer division rounds odd margins down.
                  destTop = (size.Height - destHeight) / 2;
                }
                else
                {
                  destTop = 0;
                }
              }
              else
              {
                destWidth = image.Width * size.Height / image.Height;
                destHeight = size.Height;
                if (letterbox)
                {
                  destLeft = (size.Width - destWidth) / 2;
                }
                else
                {
                  destLeft = 0;
                }
              }
            }
            else
            {
              // Without aspect ratio, the image is stretched over the whole target size, so
              // letterboxing has no padding to add.
              destLeft = 0;
              destTop = 0;
              destWidth = size.Width;
              destHeight = size.Height;
            }

            // With letterbox, the canvas is the full target size (400x400 in the example). Without
            // it, the canvas is just the drawn size (400x300), and destLeft and destTop are 0, so
            // nothing is padded.
            int imageWidth = 0, imageHeight = 0;
            if (letterbox)
            {
              imageWidth = size.Width;
              imageHeight = size.Height;
            }
            else
            {
              imageWidth = destWidth;
              imageHeight = destHeight;
            }

            // Saved through a stream, as below: under Mono only managed file access maps the path's backslashes.
            using(FileStream file = File.Create(Path.Combine(path, filename)))
            using(System.Drawing.Image scaledImage = new Bitmap(imageWidth, imageHeight))
            using(Graphics graphics = Graphics.FromImage(scaledImage))
            {
              graphics.SmoothingMode = SmoothingMode.HighQuality;
              graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
              graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

              if (useGrayLetterbox)
              {
                // Padding is filled gray only when asked. Otherwise the padding keeps the new
                // bitmap's initial pixels.
                graphics.Clear(Color.Gray);
              }
              Rectangle rect = new Rectangle(destLeft, destTop, destWidth, destHeight);
              graphics.DrawImage(image, rect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel);

              scaledImage.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
          }
          else
          {
            using (FileStream file = File.Create(Path.Combine(path, filename)))
              image.Save(file, System.Drawing.Imaging.ImageFormat.Jpeg);
          }
        }
      }
      catch (Exception ex)
      {
        log.Error("Error saving and scaling image", ex);
      }
    }

    /// <summary>
    /// Errors are logged and give null. A missing "&lt;name&gt;.Driver" type, or a type that does
    /// not implement IDriver, gives null with a warning.
    /// </summary>
    internal static IDriver LoadDriver(string path)
    {
      IDriver driver = null;
      try
      {
        // Two extensions are stripped, so "Foo.cyvetro.dll" yields "Foo". The type that gets created
        // is then "Foo.Driver".
        string driverName = Path.GetFileNameWithoutExtension( Path.GetFileNameWithoutExtension(path) );
        Assembly assembly = Assembly.LoadFrom(path);
        if (assembly != null)
        {
          driver = assembly.CreateInstance(driverName + ".Driver") as IDriver;
          if (driver == null)
          {
            log.Warn(string.Format("Could not load the following driver: {0}", driverName));
          }
        }
      }
      catch (Exception ex)
      {
        log.Error(string.Format("Error loading driver: {0}", path), ex);
      }
      return driver;
    }

    /// <summary>
    /// The configuration is read from the devicedata element of the parsed configData. If that
    /// element is missing, an error is logged. Any exception while applying the configuration is
    /// swallowed, and the driver is still returned without it. Only failures loading the assembly
    /// or creating the type give null.
    /// </summary>
    internal IDriver LoadDriver(string assemblyName, string configData)
    {
      IDriver driver = null;
      try
      {
        // Drivers are looked up by name as "<assemblyName>.cyvetro.dll" in DriversLocation.
        string path = Path.Combine(DriversLocation, string.Format("{0}.cyvetro.dll", assemblyName));
        Assembly assembly = Assembly.LoadFrom(path); 
        if (assembly != null)
        {
          // The type looked up is "<assemblyName>.Driver". A missing type, or one that does not
          // implement IDriver, leaves driver null.
          driver = assembly.CreateInstance(assemblyName + ".Driver") as IDriver;
          if (driver != null)
          {
            try
            {
              XmlDocument doc = XmlConvert.CreateDocument(configData);
              if (doc != null)
              {
                XmlNode dataNode = doc["devicedata"];
                if (dataNode != null)
                {
                  driver.LoadConfigData(dataNode);
                }
                else
                {
                  log.Error(string.Format("No device data found for driver: {0}", assemblyName));
                }
              }
            }
            catch (Exception){}
          }
          else
          {
            log.Warn(string.Format("Could not load the following driver: {0}", assemblyName));
          }
        }
      }
      catch (Exception ex)
      {
        log.Error(string.Format("Error loading driver: {0}", assemblyName), ex);
      }
      return driver;
    }

    
    
    
    
    
    /// <summary>
    /// Always targets the controller's share, even when emulated. Deleting a file that does not
    /// exist does not throw; other errors are logged.
    /// </summary>
    internal void DeleteImageOnController(string subDirectory, string filename)
    {
      string sControllerDir = string.Format("\\\\{0}\\media\\images\\{1}\\{2}", C4System.Instance.Controller.IPAddress, subDirectory, filename);
      try
      {
        File.Delete(sControllerDir);
      }
      catch (Exception ex)
      {
        log.Error(string.Format("Error deleting image on controller at: {0}", sControllerDir), ex);
      }
    }

    public void DeletePhotoOnController(string directory, string filename)
    {
      // ".jpg" is appended after combining, so ("C:\p", "abc") deletes "C:\p\abc.jpg". The path is
      // used as given, without any controller address.
      string controllerDir = string.Format("{0}.jpg", Path.Combine(directory, filename));
      try
      {
        if (File.Exists(controllerDir))
        {
          File.Delete(controllerDir);
        }
      }
      catch (Exception ex)
      {
        C4System.Instance.ShowMessageBox(ex.Message, "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, System.Windows.Forms.MessageBoxDefaultButton.Button1);
      }
    }

    
    
    
    /// <summary>
    /// Loads lazily through ReloadCertificates. While no valid pair exists, the field stays null,
    /// so every access reads the files again and still returns null.
    /// </summary>
    public static X509Certificate2 CaCert
    {
      get
      {
        if (m_caCert == null)
        {
          ReloadCertificates();
        }
        return m_caCert;
      }
    }

    
    
    
    /// <summary>
    /// Shares the cache and reload with CaCert, so whichever getter runs first loads both.
    /// </summary>
    public static X509Certificate2 ComposerCert
    {
      get
      {
        if (m_composerCert == null)
        {
          ReloadCertificates();
        }
        return m_composerCert;
      }
    }

    /// <summary>
    /// Clears both certificates first, so any early return leaves them null. A pair is accepted
    /// only if composer.p12 opens with KeyPassword, its subject starts with "CN=Composer_", and a
    /// CA whose subject equals its issuer builds a chain without errors. LoadCACerts runs before
    /// the p12 check, so the CA files are refreshed even when no p12 exists.
    /// </summary>
    public static void ReloadCertificates()
    {
      m_caCert = null;
      m_composerCert = null;
      string p12Composer = Path.Combine(FileManager.AppDataPath, "composer.p12");
      FileInfo p12ComposerInfo = new FileInfo(p12Composer);
      X509Certificate2Collection caCerts = LoadCACerts();

      if (!p12ComposerInfo.Exists || caCerts.Count == 0)
      {
        return;
      }

      X509Certificate2 cert= new X509Certificate2(p12Composer, KeyPassword);
      if (!cert.Subject.StartsWith("CN=Composer_"))
      {
        return;
      }

      foreach (X509Certificate2 ca in caCerts)
      {
        // Issuer and subject are compared as exact strings. The loop stops at the first CA with a
        // matching subject, so later CAs with the same subject are never tried.
        if (cert.Issuer == ca.Subject)
        {
          X509Chain chain = new X509Chain();
          // The CA is supplied as an extra store and revocation is not checked, so building the
          // chain needs no online lookup.
          chain.ChainPolicy.ExtraStore.Add(ca);
          chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
          chain.Build(cert);
          // The result of Build is not used; the status list decides. The pair is accepted only
          // when the list is empty or holds a single PartialChain entry. Any other status, or more
          // than one, rejects it.
          if ((chain.ChainStatus.Length > 1)
              || (chain.ChainStatus.Length == 1
                  && chain.ChainStatus[0].Status != X509ChainStatusFlags.PartialChain))
          {
            break;
          }
          m_caCert = ca;
          m_composerCert = cert;
          break;
        }
      }
    }

    /// <summary>
    /// Refreshes the embedded CA files first, so the pattern below always sees them. Any other file
    /// in AppDataPath matching cacert-*.pem is loaded as well.
    /// </summary>
    private static X509Certificate2Collection LoadCACerts()
    {
      X509Certificate2Collection caCerts = new X509Certificate2Collection();

      DirectoryInfo dirInfo = new DirectoryInfo(AppDataPath);
      UpdateCACertsIfNeeded(dirInfo);
      
      FileInfo[] files = dirInfo.GetFiles("cacert-*.pem");

      foreach (FileInfo file in files)
      {
        caCerts.Add(new X509Certificate2(file.FullName));
      }

      return caCerts;
    }
    
    /// <summary>
    /// Each of the two CA files is rewritten from the executing assembly's resources when it is
    /// missing or older than the assembly file. After a write its timestamp is later than the
    /// assembly's, so it is not rewritten again until the assembly changes.
    /// </summary>
    public static void UpdateCACertsIfNeeded(DirectoryInfo dir)
    {
      Assembly exe = System.Reflection.Assembly.GetExecutingAssembly();
      FileInfo exeInfo = new FileInfo(exe.Location);
      FileInfo prodInfo = new FileInfo(Path.Combine(dir.FullName, "cacert-prod.pem"));
      if (!prodInfo.Exists || prodInfo.LastWriteTime < exeInfo.LastWriteTime)
      {
        string prodContents = "";
        using (StreamReader inputStream = new StreamReader(exe.GetManifestResourceStream("Quasario.Client.cacert-prod.pem")))
        {
          prodContents = inputStream.ReadToEnd();
        }

        using (StreamWriter outputStream = new StreamWriter(prodInfo.FullName))
        {
          outputStream.Write(prodContents);
        }
      }

      FileInfo betaInfo = new FileInfo(Path.Combine(dir.FullName, "cacert-beta.pem"));
      if (! betaInfo.Exists || betaInfo.LastWriteTime < exeInfo.LastWriteTime)
      {
        string betaContents = "";
        using (StreamReader inputStream = new StreamReader(exe.GetManifestResourceStream("Quasario.Client.cacert-beta.pem")))
        {
          betaContents = inputStream.ReadToEnd();
        }

        using (StreamWriter outputStream = new StreamWriter(betaInfo.FullName))
        {
          outputStream.Write(betaContents);
        }
      }
    }
    
    /// <summary>
    /// Recursively copies every file and subfolder of Src into Dst, creating folders and
    /// overwriting files. Dst must not be empty, because its last character is read. A file that
    /// fails to copy is skipped silently, but errors listing or creating folders propagate.
    /// </summary>
    public static void copyDirectory(string Src, string Dst)
    {    
      // The trailing separator is needed because file names are appended to Dst by plain string
      // concatenation below.
      if (Dst[Dst.Length - 1] != Path.DirectorySeparatorChar)
      {
        Dst += Path.DirectorySeparatorChar;
      }

      if (!Directory.Exists(Dst))
      {
        Directory.CreateDirectory(Dst);
      }

      String[] Files = Directory.GetFileSystemEntries(Src);

      foreach (String Element in Files)
      {
        if (Directory.Exists(Element))
        {
          copyDirectory(Element, Dst + Path.GetFileName(Element));
        }
        else
        {
            try
            {
                File.Copy(Element, Dst + Path.GetFileName(Element), true);
            }
            catch { }
        }
      }
    }

   

    
  }
}
