// Stand-in for the portable part of MvvmCross 3 (Cirrious.MvvmCross): view models, commands,
// navigation requests, the application object and localised text. Only the members the app calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Cirrious.CrossCore;
using Cirrious.CrossCore.Core;

namespace Cirrious.MvvmCross.ViewModels
{
    /// <summary>
    /// Raises PropertyChanged on the main thread; an empty name means every property.
    /// </summary>
    public abstract class MvxNotifyPropertyChanged : MvxMainThreadDispatchingObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            RaisePropertyChanged(((MemberExpression)property.Body).Member.Name);
        }

        public void RaisePropertyChanged(string whichProperty)
        {
            InvokeOnMainThread(() =>
            {
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(whichProperty));
                }
            });
        }

        public void RaiseAllPropertiesChanged()
        {
            RaisePropertyChanged(string.Empty);
        }
    }

    public interface IMvxViewModel
    {
        void Start();
    }

    /// <summary>
    /// A request to show a view model; parameter values travel as strings, as on a phone.
    /// </summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest(Type viewModelType, IDictionary<string, string> parameterValues)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterValues ?? new Dictionary<string, string>();
        }

        public Type ViewModelType { get; private set; }

        public IDictionary<string, string> ParameterValues { get; private set; }
    }

    public interface IMvxViewDispatcher
    {
        bool ShowViewModel(MvxViewModelRequest request);
    }

    public interface IMvxViewModelLoader
    {
        IMvxViewModel LoadViewModel(MvxViewModelRequest request);
    }

    /// <summary>
    /// Constructs the view model through the IoC, calls its Init with the request's values matched
    /// by parameter name, then Start.
    /// </summary>
    public class MvxViewModelLoader : IMvxViewModelLoader
    {
        public IMvxViewModel LoadViewModel(MvxViewModelRequest request)
        {
            var viewModel = (IMvxViewModel)Mvx.IocConstruct(request.ViewModelType);
            var init = request.ViewModelType.GetMethod("Init");
            if (init != null)
            {
                var arguments = init.GetParameters().Select(p =>
                {
                    string value;
                    if (!request.ParameterValues.TryGetValue(p.Name, out value))
                    {
                        return p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null;
                    }
                    return Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture);
                }).ToArray();
                init.Invoke(viewModel, arguments);
            }
            viewModel.Start();
            return viewModel;
        }
    }

    public abstract class MvxNavigatingObject : MvxNotifyPropertyChanged
    {
        protected bool ShowViewModel<TViewModel>(object parameterValuesObject = null) where TViewModel : IMvxViewModel
        {
            var values = new Dictionary<string, string>();
            if (parameterValuesObject != null)
            {
                foreach (var property in parameterValuesObject.GetType().GetProperties())
                {
                    var value = property.GetValue(parameterValuesObject);
                    values[property.Name] = value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
                }
            }
            return Mvx.Resolve<IMvxViewDispatcher>().ShowViewModel(new MvxViewModelRequest(typeof(TViewModel), values));
        }
    }

    public abstract class MvxViewModel : MvxNavigatingObject, IMvxViewModel
    {
        public virtual void Start()
        {
        }
    }

    public interface IMvxCommand : ICommand
    {
        void Execute();
    }

    public class MvxCommand : MvxCommand<object>
    {
        public MvxCommand(Action execute, Func<bool> canExecute = null)
            : base(ignored => execute(), canExecute == null ? (Func<object, bool>)null : ignored => canExecute())
        {
        }
    }

    public class MvxCommand<T> : IMvxCommand
    {
        private readonly Action<T> execute;
        private readonly Func<T, bool> canExecute;

        public MvxCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute((T)parameter);
            }
        }

        public void Execute()
        {
            Execute(null);
        }
    }

    public interface IMvxAppStart
    {
        void Start(object hint = null);
    }

    public class MvxAppStart<TViewModel> : MvxNavigatingObject, IMvxAppStart where TViewModel : IMvxViewModel
    {
        public void Start(object hint = null)
        {
            ShowViewModel<TViewModel>();
        }
    }

    public interface IMvxApplication
    {
        void Initialize();
    }

    public abstract class MvxApplication : IMvxApplication
    {
        public virtual void Initialize()
        {
        }

        protected void RegisterAppStart<TViewModel>() where TViewModel : IMvxViewModel
        {
            Mvx.RegisterSingleton<IMvxAppStart>(new MvxAppStart<TViewModel>());
        }
    }
}

namespace Cirrious.MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string text);
    }

    /// <summary>
    /// Looks texts up under one namespace and type key in the registered text provider.
    /// </summary>
    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string namespaceName;
        private readonly string typeName;

        public MvxLanguageBinder(string namespaceName = null, string typeName = null)
        {
            this.namespaceName = namespaceName;
            this.typeName = typeName;
        }

        public string GetText(string text)
        {
            return Mvx.Resolve<IMvxTextProvider>().GetText(namespaceName, typeName, text);
        }
    }
}
