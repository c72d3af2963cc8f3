/*
 * Stores files per user. Uploads from signed-in users are base64-encoded into data URLs and
 * appended to a static dictionary keyed by identity name. The page binds the current user's list
 * to a ListView. The dictionary lives as long as the worker process and is shared by every
 * request, so every read and write of it takes a lock on the dictionary itself. Anonymous visitors
 * get an empty, unbound data source.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using WebFormsMvp;
using WebFormsMvp.Web;

namespace CDN.Web
{
    public class FileData
    {
        public string FileName { get; set; }
        public string Data { get; set; }
    }

    [PresenterBinding(typeof(FilesPresenter))]
    public class Files : MvpPage<FilesViewModel>, IFilesView
    {
        protected Literal ErrorMessage;
        protected FileUpload FileUpload1;
        protected Button UploadFileButton;
        protected ListView ListView1;

        /// <summary>
        /// Each list holds one user's uploads in the order they were added.
        /// </summary>
        public static readonly Dictionary<string, List<FileData>> _files = new Dictionary<string, List<FileData>>();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (User.Identity.IsAuthenticated)
            {
                var username = User.Identity.Name;
                lock (_files)
                {
                    // Creating the list on a user's first visit lets the indexer reads below work
                    // without a KeyNotFoundException.
                    if (!_files.ContainsKey(username))
                    {
                        _files[username] = new List<FileData>();
                    }

                    ListView1.DataSource = _files[username];
                    // An empty list is left unbound on this load.
                    if (_files[username].Count > 0)
                    {
                        ListView1.DataBind();
                    }
                }
            }
            else
            {
                ListView1.DataSource = new List<FileData>();
            }
        }

        protected void UploadFileButton_Click(object sender, EventArgs e)
        {
            if (!User.Identity.IsAuthenticated)
            {
                ErrorMessage.Text = "Only signed in users can upload files.";
                return;
            }

            if (FileUpload1.HasFile)
            {
                var username = User.Identity.Name;
                var file = new FileData
                {
                    FileName = FileUpload1.FileName ?? "default-filename.bin",
                    Data = "data:application/octet-stream;base64," + Convert.ToBase64String(FileUpload1.FileBytes)
                };
                lock (_files)
                {
                    if (!_files.ContainsKey(username))
                    {
                        _files[username] = new List<FileData>();
                    }
                    _files[username].Add(file);
                    ListView1.DataSource = _files[username];
                    // Page_Load ran before this handler and bound the older list, so the list is
                    // rebound here to show the new file in the same response.
                    ListView1.DataBind();
                }

                ErrorMessage.Text = "File upload successful.";
            }
            else
            {
                ErrorMessage.Text = "No file attached.";
            }
        }
    }

    public class FilesPresenter : Presenter<IFilesView>
    {
        public FilesPresenter(IFilesView view)
            : base(view)
        { }
    }

    public class FilesViewModel
    {

    }

    public interface IFilesView : IView<FilesViewModel>
    {
    }
}
