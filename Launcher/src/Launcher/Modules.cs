/*
 * Builds the launcher's fixed list of modules from a static configuration table, works out which
 * are usable, and starts one of them. The constructor turns each configuration entry into a Module
 * using the shared LauncherData, base path and settings service. CheckState gives each module a
 * state from its abilitation flag and whether its DLL exists, gathers error text, and decides
 * whether exactly one module can start automatically. Modules start either through
 * LaunchOnAutomaticStart or by name, and their launch methods open main windows through
 * DllSpawner.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Launcher.Abstractions;
using Launcher.Data;
using Launcher.Enums;
using Launcher.Models;
using MUF;
using REB;
using Railing;
using Railing.Model.Settings;
using WindowsFormsApplication1;
using ProgramData=CommonData.ProgramData;

namespace Launcher
{
	sealed class Modules : System.Collections.ObjectModel.ReadOnlyCollection<Module>
	{
		/// <summary>
		/// The order of entries sets the order of the collection. Each entry pairs a module name,
		/// its DLL file name, a selector for the module's abilitation flag in LauncherData, a
		/// selector for its data, and the static method that launches it.
		/// </summary>
		private static readonly List<ModuleConfiguration> Configuration = new List<ModuleConfiguration>
		                                                                  {
		                                                                  	new ModuleConfiguration("TORNEVAN", "TORNEVAN.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationTORNEVAN,
		                                                                  	                        (LauncherData d)=>d.TORNEVAN,
		                                                                  	                        LaunchTornevanModule),
		                                                                  	new ModuleConfiguration("ETICS", "ETICS.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationETICS,
		                                                                  	                        (LauncherData d)=>d.ETICS,
		                                                                  	                        LaunchEticsModule),
		                                                                  	new ModuleConfiguration("MI", "MI.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationMI,
		                                                                  	                        (LauncherData d)=>d.MI,
		                                                                  	                        LaunchMiModule),
		                                                                  	new ModuleConfiguration("ZALDETIX", "ZALDETIX.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationZALDETIX,
		                                                                  	                        (LauncherData d)=>d.ZALDETIX,
		                                                                  	                        LaunchZaldetixModule),
		                                                                  	new ModuleConfiguration("MUF", "MUF.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationMUF,
		                                                                  	                        (LauncherData d)=>d.MUF,
		                                                                  	                        LaunchMufModule),
		                                                                  	new ModuleConfiguration("RAILING", "RAILING.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationRAILING,
		                                                                  	                        (LauncherData d)=>d.RAILING,
		                                                                  	                        LaunchRailingModule),
		                                                                  	new ModuleConfiguration("REB", "REB.dll", 
		                                                                  	                        (LauncherData d) => d.AbilitationREB,
		                                                                  	                        (LauncherData d)=>d.REB,
		                                                                  	                        LaunchRebModule),  
		                                                                  };

		/// <summary>
		/// This is a deferred query over the EnabledModules list of the last CheckState, filtered
		/// to State Enabled. It is re-evaluated on each use, so a later change to a module's State
		/// shows up in LaunchOnAutomaticStart.
		/// </summary>
		private IEnumerable<Module> _workingModules;

		public Modules(LauncherData launcherData, string basePath, ISettingsService settingsService)
			: base(GetCollection(launcherData, basePath, settingsService))
		{
			// This provisional list is filtered only on abilitation; CheckState replaces it with
			// one that also drops modules whose DLL is missing.
			EnabledModules = this.Where(m=>m.Abilitation).ToList().AsReadOnly();
		}

		/// <summary>
		/// Each launch method below builds the module's main window from its unpack directory in
		/// Helper, the program data and the automatic-start flag, then hands it to
		/// DllSpawner.Spawn, which throws unless the object is a Form or Window.
		/// </summary>
		private static void LaunchTornevanModule(ProgramData programData, bool automaticStart)
		{
			var frm = new frmProgram(Helper.Helper.ACPunpackDirectory, programData, automaticStart);
            DllSpawner.Spawn(frm);
		}

		private static void LaunchMufModule(ProgramData programData, bool automaticStart)
		{
			var launcher = new MUF.MainWindow(Helper.Helper.MUunpackDirectory, programData, automaticStart);
			DllSpawner.Spawn(launcher);
		}

		private static void LaunchZaldetixModule(ProgramData programData, bool automaticStart)
		{
			var launcher = new ZALDETIX.MainWindow(Helper.Helper.MUunpackDirectory, programData, automaticStart);
			DllSpawner.Spawn(launcher);
		}

		private static void LaunchRebModule(ProgramData programData, bool automaticStart)
		{
			var launcher = new REB.MainWindow(Helper.Helper.REBunpackDirectory, programData, automaticStart);
			DllSpawner.Spawn(launcher);
		}

		private static void LaunchEticsModule(ProgramData programData, bool automaticStart)
		{
			var launcher = new ETICS.MainWindow(Helper.Helper.ETICSunpackDirectory, programData, automaticStart);
			DllSpawner.Spawn(launcher);
		}

		private static void LaunchMiModule(ProgramData programData, bool automaticStart)
		{
			var launcher = new MI.MainWindow(Helper.Helper.MIunpackDirectory, programData, automaticStart);
			DllSpawner.Spawn(launcher);
		}

		private static void LaunchRailingModule(ProgramData programData, bool automaticStart)
		{
			// Railing starts from StartupArgs built only from Helper directories and the debug
			// flag, so programData and automaticStart are not used here.
			var args = new StartupArgs(Helper.Helper.SQLiteUnpackDirectory, 
									   Helper.Helper.ACPunpackDirectory,
									   Helper.Helper.RAILINGunpackDirectory,
									   Helper.Helper.isDebug);

			ApplicationLauncher.Launch(args);
		}

		public Module this[string moduleName]
		{
			// Matching ignores case, so "mi" finds "MI"; Single throws InvalidOperationException
			// when no module has the name.
			get { return this.Single(m => m.Name.Equals(moduleName, StringComparison.InvariantCultureIgnoreCase)); }
		}

		public System.Collections.ObjectModel.ReadOnlyCollection<Module> EnabledModules { get; private set; }

		public bool AutomaticStart { get; private set; }

		public string Errors { get; private set; }

		/// <summary>
		/// Recomputes every module's State, plus Errors, EnabledModules and AutomaticStart, so
		/// those properties reflect the most recent call.
		/// </summary>
		public void CheckState()
		{
			var workingModules = new List<Module>();
			var errors = new StringBuilder();

			foreach (var module in this)
			{
				module.State = GetModuleState(module);

				if (module.State == ModuleState.Error)
				{
					// Only abilitated modules can be in Error, because GetModuleState returns
					// Disabled first; each missing DLL adds one line to Errors, which stays empty
					// when none is missing.
					errors.AppendLine(module.ModuleNotFoundError);
				}
				else
				{
					workingModules.Add(module);
				}
			}

			EnabledModules = workingModules.Where(m => m.Abilitation).ToList().AsReadOnly();
			_workingModules = EnabledModules.Where(m => m.State == ModuleState.Enabled);
			// This is true only when exactly one abilitated module has its DLL present; with MI
			// and REB both present the count is 2, so there is no automatic start.
			AutomaticStart = _workingModules.Count() == 1;
			Errors = errors.ToString();
		}

		public void LaunchOnAutomaticStart()
		{
			// AutomaticStart is false until CheckState finds exactly one startable module, so
			// calling this before CheckState throws.
			if (!AutomaticStart)
			{
				throw new InvalidOperationException();
			}

			// Single re-runs the deferred query and throws if states have changed so that not
			// exactly one module is Enabled.
			_workingModules.Single().Launch(AutomaticStart);
		}

		public void Launch(string moduleName)
		{
			// Passes the current AutomaticStart flag whichever module is named; an unknown name
			// throws from the indexer.
			this[moduleName].Launch(AutomaticStart);
		}

		private static List<Module> GetCollection(LauncherData launcherData, string basePath,
		                                          ISettingsService settingsService)
		{
			return Configuration
					.Select(c => new Module(c, launcherData, basePath, settingsService))
					.ToList();
		}

		private static ModuleState GetModuleState(Module module)
		{
			// This is checked first so that a missing DLL of a non-abilitated module is not
			// reported as an error.
			if (!module.Abilitation)
			{
				return ModuleState.Disabled;
			}

			// DLLs are looked up beside the running application, e.g. "MI.dll" in the AppDomain
			// base directory, not under basePath.
			var dll = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.DllFileName);

			if (!File.Exists(dll))
			{
				return ModuleState.Error;
			}
			return ModuleState.Enabled;
		}
	}
}
