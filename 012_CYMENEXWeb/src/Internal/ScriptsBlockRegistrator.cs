/*
 * Collects script snippets during a request and writes them out as inline script blocks. The base
 * class chooses where the two collections live: in the current HTTP context under keys built from
 * Name, or in instance fields when there is no context. ScriptBlocksRegistrator dedupes by script
 * name and writes its queue in one block. The deferred registrator appends scripts per control; on
 * AJAX callbacks it writes them at once, and otherwise it queues them for a final
 * RenderScript(writer).
 */
using System.Collections.Generic;
using CYMENEX.Compatibility.System.Web;

namespace CYMENEX.Web.Internal
{
	public abstract class ScriptsBlocksRegistratorBase
	{
		/// <summary>
		/// These instance collections are used only when HttpUtils reports no HTTP context.
		/// </summary>
		private Dictionary<object, string> registeredScriptBlocks = new Dictionary<object, string>();
		private List<string> scriptBlocksForRender = new List<string>();

		public ScriptsBlocksRegistratorBase(string name, HttpUtils httpUtils) : this(name)
		{
			HttpUtils = httpUtils;
		}

		public ScriptsBlocksRegistratorBase(string name)
		{
			Name = name;
		}

		protected HttpUtils HttpUtils { get; }
		public string Name { get; }

		public Dictionary<object, string> RegisteredScriptBlocks {
			get {
				// The context key adds a suffix to Name, so registrators with different names keep
				// separate per-request collections.
				if (HttpUtils.HasHttpContext)
					return HttpUtils.GetContextObject<Dictionary<object, string>>(Name + "RegisteredScriptBlocks");
				return registeredScriptBlocks;
			}
		}
		public List<string> ScriptBlocksForRender {
			get {
				if (HttpUtils.HasHttpContext)
					return HttpUtils.GetContextObject<List<string>>(Name + "ScriptBlocksForRender");
				return scriptBlocksForRender;
			}
		}

		public abstract void RegisterScript(Control control, string name, string script);
		public abstract void RenderScript(Control control, HtmlTextWriter writer, string nonce = "");

		protected string GetBlocksHtml(string script, bool isAsyncLoadingSupported, string nonce = "")
		{
			return RenderUtils.GetScriptHtml(script, isAsyncLoadingSupported, nonce);
		}
		protected string GetBlocksHtml(List<string> scripts, string nonce = "")
		{
			string concatenated = string.Empty;
			// Non-empty scripts are joined with newlines into one block, so three queued scripts
			// produce a single script tag.
			foreach(string script in scripts)
            {
				if (!string.IsNullOrEmpty(script))
					concatenated = concatenated + script + "\n";
			}
			return RenderUtils.GetScriptHtml(concatenated, nonce);
 		}
	}

	public class ScriptBlocksRegistrator : ScriptsBlocksRegistratorBase
	{
		public ScriptBlocksRegistrator(string name, HttpUtils httpUtils) : base(name, httpUtils)
		{
		}

		public ScriptBlocksRegistrator(string name) : base(name) { }

		public override void RegisterScript(Control control, string name, string script)
		{
			// The first script registered under a name wins, and later scripts with the same name
			// are ignored.
			if(!RegisteredScriptBlocks.ContainsKey(name))
			{
				RegisteredScriptBlocks.Add(name, script);
				ScriptBlocksForRender.Add(script);
			}
		}

		public override void RenderScript(Control control, HtmlTextWriter writer, string nonce = "")
		{
			if (ScriptBlocksForRender.Count > 0)
			{
				writer.Write(GetBlocksHtml(ScriptBlocksForRender, nonce));
				// The queue is cleared after writing, but the registered names stay, so the same
				// names cannot be queued again.
				ScriptBlocksForRender.Clear();
			}
		}

		public void RenderScriptOnce(string name, string script, HtmlTextWriter writer)
		{
			// Writes immediately instead of queueing, while still recording the name so that later
			// calls are skipped.
			if (!RegisteredScriptBlocks.ContainsKey(name))
			{
				RegisteredScriptBlocks.Add(name, script);
				writer.Write(GetBlocksHtml(script, true));
			}
		}
	}

	public class DeferredStartupScriptRegistrator : ScriptsBlocksRegistratorBase
	{
		public DeferredStartupScriptRegistrator(string name, HttpUtils httpUtils) : base(name, httpUtils)
		{
		}

		public void RegisterAllScriptRenderControl(Control control)
		{
		}

		public override void RegisterScript(Control control, string name, string script)
		{
			if (string.IsNullOrEmpty(script))
				return;
			// Scripts for one control add up: registering "a();" and then "b();" stores
			// "a();b();".
			if (!RegisteredScriptBlocks.ContainsKey(control))
				RegisteredScriptBlocks.Add(control, script);
			else
				RegisteredScriptBlocks[control] = RegisteredScriptBlocks[control] + script;
		}

		public override void RenderScript(Control control, HtmlTextWriter writer, string nonce = "")
		{
			if (!RegisteredScriptBlocks.ContainsKey(control))
				return;
			RenderUtils result = new RenderUtils(HttpUtils);
			// On a callback the control's script is written and its entry is removed; otherwise it
			// is only queued for RenderScript(writer), and the entry stays until that method
			// clears it.
			if (result.IsAnyCallback(null))
			{
				writer.Write(GetBlocksHtml(RegisteredScriptBlocks[control], false));
				RegisteredScriptBlocks.Remove(control);
			}
			else
				ScriptBlocksForRender.Add(RegisteredScriptBlocks[control]);
		}

		public void RenderScript(HtmlTextWriter writer)
		{
			// Writes every queued script as one block and then empties both collections; an empty
			// queue writes an empty string.
			writer.Write(GetBlocksHtml(ScriptBlocksForRender, ""));
            RegisteredScriptBlocks.Clear();
			ScriptBlocksForRender.Clear();
		}
	}
}
